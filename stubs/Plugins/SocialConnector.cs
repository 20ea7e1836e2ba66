// Stands in for SocialConnector (the share plugin): posting does nothing visible; the last post is kept.
/// <summary>Share-sheet connector: records the last message it was asked to post.</summary>
public static class SocialConnector
{
	public enum ServiceType
	{
		Dialog = 0,
		Twitter,
		Facebook,
		Line,
	}

	public static string LastMessage { get; private set; }
	public static string LastUrl { get; private set; }
	public static string LastImagePath { get; private set; }

	public static void PostMessage(ServiceType type, string message, string url, string textureUrl)
	{
		LastMessage = message;
		LastUrl = url;
		LastImagePath = textureUrl;
		UnityEngine.Debug.Log("SocialConnector.PostMessage(" + type + "): " + message);
	}
}
