// Engine stand-in: drawing, sound, animation, fonts, GUI and asset bundles as plain holders that
// keep what is set on them and draw or play nothing; GUI's buttons and selection grids answer a tap.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holders for Unity's drawing, sound, animation, font, GUI and asset-bundle types that keep
	/// what is set on them and draw or play nothing; an Animation's states and an AudioSource's
	/// clip run down in game time, and GUI buttons and selection grids answer a tap.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public abstract class PropertyAttribute : Attribute { }
	public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
	public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type a, Type b) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	public struct LayerMask
	{
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask m) { return m.m_Mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { m_Mask = i }; }
		/// <summary>
		/// Only Default and UI are known here, so every other name, built-in layers such as Water
		/// included, gives -1 and GetMask skips it, unlike Unity.
		/// </summary>
		public static int NameToLayer(string name) { return name == "Default" ? 0 : name == "UI" ? 5 : -1; }
		public static string LayerToName(int layer) { return layer == 0 ? "Default" : layer == 5 ? "UI" : ""; }
		public static int GetMask(params string[] names) { int m = 0; foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
		/// <summary>
		/// Any name gives a new Shader in this stub, while Unity's Find gives null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		/// <summary>
		/// Ids are handed out from 1 in the order names are first asked for.
		/// </summary>
		public static int PropertyToID(string name) { int id; if (!s_Ids.TryGetValue(name, out id)) { id = s_Ids.Count + 1; s_Ids[name] = id; } return id; }
		public static void WarmupAllShaders() { }
		public int renderQueue { get; set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Material() { shader = new Shader(); }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; foreach (var p in source.m_Props) m_Props[p.Key] = p.Value; }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; }
		public Color color { get; set; }
		public int renderQueue { get; set; }
		public void SetColor(string n, Color c) { m_Props[n] = c; if (n == "_Color") color = c; }
		/// <summary>
		/// Id-keyed values are stored apart from name-keyed ones, so SetColor("_Color") cannot be
		/// read back through PropertyToID("_Color"), unlike Unity, where both reach the same
		/// property.
		/// </summary>
		public void SetColor(int id, Color c) { m_Props["#" + id] = c; }
		public Color GetColor(string n) { object v; return m_Props.TryGetValue(n, out v) ? (Color)v : (n == "_Color" ? color : Color.white); }
		public Color GetColor(int id) { object v; return m_Props.TryGetValue("#" + id, out v) ? (Color)v : Color.white; }
		public void SetFloat(string n, float f) { m_Props[n] = f; }
		public void SetFloat(int id, float f) { m_Props["#" + id] = f; }
		public float GetFloat(string n) { object v; return m_Props.TryGetValue(n, out v) ? (float)v : 0f; }
		public float GetFloat(int id) { object v; return m_Props.TryGetValue("#" + id, out v) ? (float)v : 0f; }
		public void SetInt(string n, int i) { m_Props[n] = (float)i; }
		public void SetTexture(string n, Texture t) { m_Props[n] = t; if (n == "_MainTex") mainTexture = t; }
		public void SetTexture(int id, Texture t) { m_Props["#" + id] = t; }
		public Texture GetTexture(string n) { object v; return m_Props.TryGetValue(n, out v) ? (Texture)v : (n == "_MainTex" ? mainTexture : null); }
		public void SetVector(string n, Vector4 v) { m_Props[n] = v; }
		public Vector4 GetVector(string n) { object v; return m_Props.TryGetValue(n, out v) ? (Vector4)v : Vector4.zero; }
		public void SetTextureOffset(string n, Vector2 o) { if (n == "_MainTex") mainTextureOffset = o; m_Props[n + "_ST_O"] = o; }
		public void SetTextureScale(string n, Vector2 s) { if (n == "_MainTex") mainTextureScale = s; m_Props[n + "_ST_S"] = s; }
		public Vector2 GetTextureOffset(string n) { object v; return m_Props.TryGetValue(n + "_ST_O", out v) ? (Vector2)v : Vector2.zero; }
		/// <summary>
		/// Always true here, while Unity checks whether the material's shader has the property.
		/// </summary>
		public bool HasProperty(string n) { return true; }
		public void CopyPropertiesFromMaterial(Material m) { foreach (var p in m.m_Props) m_Props[p.Key] = p.Value; mainTexture = m.mainTexture; color = m.color; }
	}

	public sealed class MaterialPropertyBlock
	{
		readonly Dictionary<int, object> m_Props = new Dictionary<int, object>();
		public void SetColor(string n, Color c) { m_Props[Shader.PropertyToID(n)] = c; }
		public void SetColor(int id, Color c) { m_Props[id] = c; }
		public void SetFloat(string n, float f) { m_Props[Shader.PropertyToID(n)] = f; }
		public void SetFloat(int id, float f) { m_Props[id] = f; }
		public void SetTexture(string n, Texture t) { m_Props[Shader.PropertyToID(n)] = t; }
		public void SetTexture(int id, Texture t) { m_Props[id] = t; }
		public void SetVector(string n, Vector4 v) { m_Props[Shader.PropertyToID(n)] = v; }
		public void SetVector(int id, Vector4 v) { m_Props[id] = v; }
		public Color GetColor(int id) { object v; return m_Props.TryGetValue(id, out v) ? (Color)v : Color.white; }
		public float GetFloat(int id) { object v; return m_Props.TryGetValue(id, out v) ? (float)v : 0f; }
		public void Clear() { m_Props.Clear(); }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Always RGBA32, whatever format the constructor was given, unlike Unity.
		/// </summary>
		public TextureFormat format { get { return TextureFormat.RGBA32; } }
		/// <summary>
		/// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them by
		/// the texture's wrapMode.
		/// </summary>
		public Color GetPixel(int x, int y) { return m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public void SetPixels(Color[] c) { m_Pixels = (Color[])c.Clone(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		/// <summary>
		/// Any non-empty data counts as loaded, and the size and pixels stay unchanged; Unity
		/// decodes the image and resizes the texture.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		/// <summary>
		/// Gives an empty array, not encoded PNG bytes as in Unity.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
		public bool Resize(int w, int h) { width = w; height = h; m_Pixels = new Color[w * h]; return true; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
		public bool IsCreated() { return true; }
		public static RenderTexture GetTemporary(int w, int h) { return new RenderTexture(w, h, 0); }
		public static RenderTexture GetTemporary(int w, int h, int d) { return new RenderTexture(w, h, d); }
		public static void ReleaseTemporary(RenderTexture t) { }
		public int antiAliasing { get; set; }
		public int depth { get; set; }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename) { }
	}

	public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[] { new Material() };
		public bool enabled { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// Hands back the shared instance itself, so sharedMaterial and material are one object,
		/// while Unity's material getter makes a copy for this renderer.
		/// </summary>
		public Material material { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
		public Material[] sharedMaterials { get { return m_Materials; } set { materials = value; } }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; }
		public bool receiveShadows { get; set; }
		public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode { get; set; }
		public bool castShadows { get; set; }
		/// <summary>
		/// A unit box around the position, not the world-space bounds of the mesh as in Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
		MaterialPropertyBlock m_Block;
		public void SetPropertyBlock(MaterialPropertyBlock b) { m_Block = b; }
		/// <summary>
		/// Leaves b as it is, while Unity copies the renderer's values into it.
		/// </summary>
		public void GetPropertyBlock(MaterialPropertyBlock b) { }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public SkinQuality quality { get; set; }
		public bool updateWhenOffscreen { get; set; }
		public Bounds localBounds { get; set; }
		public void BakeMesh(Mesh mesh) { }
		readonly Dictionary<int, float> m_BlendShapes = new Dictionary<int, float>();
		public void SetBlendShapeWeight(int index, float value) { m_BlendShapes[index] = value; }
		public float GetBlendShapeWeight(int index) { float v; return m_BlendShapes.TryGetValue(index, out v) ? v : 0f; }
	}
	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Bounds bounds { get; set; }
		public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
		/// <summary>
		/// Normals and bindposes are kept here, while Unity's Clear drops all vertex data.
		/// </summary>
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
		public void MarkDynamic() { }
		public int blendShapeCount { get; set; }
		public string GetBlendShapeName(int index) { return ""; }
	}
	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> s_All = new List<Camera>();
		public static Camera main { get { foreach (Camera c in FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera")) return c; return null; } }
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } set { } }
		public RenderTexture targetTexture { get; set; }
		/// <summary>
		/// The setter ignores the value, so aspect always follows Screen's width over height,
		/// unlike Unity, where aspect can be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public void Render() { }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			if (orthographic)
			{
				float h = orthographicSize, w = h * aspect;
				return new Vector3((v.x / w + 1f) * 0.5f * Screen.width, (v.y / h + 1f) * 0.5f * Screen.height, v.z);
			}
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = v.z != 0 ? v.z : 1E-05f;
			return new Vector3((v.x / (z * t * aspect) + 1f) * 0.5f * Screen.width, (v.y / (z * t) + 1f) * 0.5f * Screen.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float nx = s.x / Screen.width * 2f - 1f, ny = s.y / Screen.height * 2f - 1f;
			if (orthographic) return transform.TransformPoint(new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, s.z));
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return transform.TransformPoint(new Vector3(nx * s.z * t * aspect, ny * s.z * t, s.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
	}

	public enum LightType { Spot, Directional, Point, Area }
	public sealed class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public LightType type { get; set; }
		public int cullingMask { get; set; } = -1;
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }

	public sealed class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
	}

	public sealed class AnimationState
	{
		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; speed = 1f; weight = 1f; }
		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; }
		public float time { get; set; }
		public float normalizedTime { get { return length > 0 ? time / length : 1f; } set { time = value * length; } }
		public float normalizedSpeed { get { return length > 0 ? speed / length : 0f; } set { speed = value * length; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
	}

	/// <summary>Keeps its clips and which one plays; a clip plays for its length in game time, then stops (or loops).</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }
		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
		public int GetClipCount() { return m_States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public void AddClip(AnimationClip c, string name) { RemoveClip(name); m_States.Add(new AnimationState(name, c)); }
		public void AddClip(AnimationClip c, string name, int first, int last) { AddClip(c, name); }
		public void AddClip(AnimationClip c, string name, int first, int last, bool addLoopFrame) { AddClip(c, name); }
		public void RemoveClip(string name) { m_States.RemoveAll(s => s.name == name); }
		public void RemoveClip(AnimationClip c) { m_States.RemoveAll(s => s.clip == c); }
		AnimationState Ensure(string name)
		{
			AnimationState s = this[name];
			if (s == null) { s = new AnimationState(name, new AnimationClip { name = name }); m_States.Add(s); }
			return s;
		}
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		/// <summary>
		/// The mode is ignored and every state is stopped, not only those on the same layer. A name
		/// with no clip still plays because Ensure makes an empty clip for it, and the result is
		/// always true, while Unity returns false when there is no such clip.
		/// </summary>
		public bool Play(string name, PlayMode mode)
		{
			foreach (AnimationState o in m_States) o.enabled = false;
			AnimationState s = Ensure(name);
			s.enabled = true; s.time = s.speed < 0 ? s.length : 0f;
			return true;
		}
		/// <summary>
		/// Switches at once with no fade, and fadeLength and mode are ignored.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
		/// <summary>
		/// Enables the state without touching its weight, so targetWeight and fadeLength have no
		/// effect.
		/// </summary>
		public void Blend(string name) { Ensure(name).enabled = true; }
		public void Blend(string name, float targetWeight) { Ensure(name).enabled = true; }
		public void Blend(string name, float targetWeight, float fadeLength) { Ensure(name).enabled = true; }
		/// <summary>
		/// Starts the clip at once instead of after the current one, and returns the state itself,
		/// not a queued copy as in Unity.
		/// </summary>
		public AnimationState PlayQueued(string name) { Play(name); return this[name]; }
		public AnimationState PlayQueued(string name, QueueMode queue) { Play(name); return this[name]; }
		public AnimationState CrossFadeQueued(string name) { Play(name); return this[name]; }
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue) { Play(name); return this[name]; }
		public void Stop() { foreach (AnimationState s in m_States) s.enabled = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }
		public void Sample() { }
		public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		internal void Tick()
		{
			foreach (AnimationState s in m_States)
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				// The state's own wrap mode wins, then the component's, then the clip's. Loop,
				// PingPong and ClampForever keep a state enabled. Any other mode disables it once
				// time leaves 0 to length; for a 1-second clip at speed 1, the state stops on the
				// first tick where time reaches 1.
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : s.clip != null ? s.clip.wrapMode : WrapMode.Default;
				if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
				if (s.time >= s.length || s.time < 0) s.enabled = false;
			}
		}
	}

	public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, MPEG = 13, OGGVORBIS = 14, WAV = 20 }
	public sealed class AudioClip : Object
	{
		public float length { get; set; } = 1f;
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
	}
	/// <summary>Keeps its clip and settings; a clip "plays" for its length in game time and nothing is heard.</summary>
	public sealed class AudioSource : Behaviour
	{
		float m_Started = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public int priority { get; set; }
		public float panStereo { get; set; }
		public float spatialBlend { get; set; }
		/// <summary>
		/// Setting time is ignored, so it cannot seek as in Unity.
		/// </summary>
		public float time { get { return isPlaying ? Time.time - m_Started : 0f; } set { } }
		public bool isPlaying { get { return m_Started >= 0 && clip != null && (loop || Time.time - m_Started < clip.length); } }
		public void Play() { m_Started = Time.time; }
		/// <summary>
		/// The delay is ignored and the clip starts at once.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { m_Started = Time.time + delay; }
		/// <summary>
		/// Does nothing here, so isPlaying stays unchanged.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { m_Started = -1f; }
		/// <summary>
		/// Pausing stops the clip and UnPause does nothing, so playback never resumes, unlike
		/// Unity.
		/// </summary>
		public void Pause() { m_Started = -1f; }
		public void UnPause() { }
	}
	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public sealed class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; } = new Material();
		public int fontSize { get { return 16; } }
		public void RequestCharactersInTexture(string characters) { }
		public void RequestCharactersInTexture(string characters, int size) { }
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
		/// <summary>
		/// Every character is reported as present, with the index set to the character and a fixed
		/// advance, while Unity returns false for characters not in the font texture.
		/// </summary>
		public bool GetCharacterInfo(char ch, out CharacterInfo info) { info = new CharacterInfo { index = ch, advance = 16 }; return true; }
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { info = new CharacterInfo { index = ch, advance = size }; return true; }
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style) { return GetCharacterInfo(ch, out info, size); }
		public static event Action<Font> textureRebuilt;
	}
	public struct CharacterInfo
	{
		public int index;
		public int advance;
		public int size;
		public FontStyle style;
		public int minX, maxX, minY, maxY, glyphWidth, glyphHeight, bearing;
		public Vector2 uvBottomLeft, uvBottomRight, uvTopLeft, uvTopRight;
	}
	/// <summary>Keeps its text and look; draws nothing.</summary>
	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public float offsetZ { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public float tabSize { get; set; }
		public bool richText { get; set; }
		public Color color { get; set; } = Color.white;
	}

	/// <summary>An asset bundle file in its plainest form: the file's bytes are the one asset it holds (a TextAsset); art is blank.</summary>
	public sealed class AssetBundle : Object
	{
		string m_Path;
		public static AssetBundle LoadFromFile(string path) { return System.IO.File.Exists(path) ? new AssetBundle { name = path, m_Path = path } : null; }
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type)
		{
			// The whole file is returned as one TextAsset under the requested name, not a named
			// asset from a bundle as in Unity. Other types come from Resources.Load.
			if (type == typeof(Object) || type == typeof(TextAsset)) return new TextAsset(System.IO.File.ReadAllBytes(m_Path)) { name = name };
			return Resources.Load(name, type);
		}
		public Object[] LoadAllAssets() { return new Object[] { LoadAsset(System.IO.Path.GetFileNameWithoutExtension(m_Path)) }; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	/// <summary>The software keyboard: Open returns one whose text the host may set; it reports done at once.</summary>
	public sealed class TouchScreenKeyboard
	{
		/// <summary>
		/// The next Open takes this text in place of the text it is given, then clears it.
		/// </summary>
		public static string NextText;
		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }
		public static bool hideInput { get; set; }
		public static bool visible { get { return false; } }
		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) { return Open(text, type, true, false, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection) { return Open(text, type, autocorrection, false, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline) { return Open(text, type, autocorrection, multiline, false, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure) { return Open(text, type, autocorrection, multiline, secure, false, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert) { return Open(text, type, autocorrection, multiline, secure, alert, ""); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
		{
			// The keyboard reports done at once and never cancels.
			TouchScreenKeyboard k = new TouchScreenKeyboard { text = NextText ?? text, active = true, done = true };
			NextText = null;
			return k;
		}
	}

	[Serializable] public sealed class GUIStyleState
	{
		public Color textColor { get; set; }
		public Texture2D background { get; set; }
	}
	[Serializable] public sealed class GUIStyle
	{
		public GUIStyle() { }
		/// <summary>
		/// Only fontSize and alignment are copied, while Unity's copy constructor copies the whole
		/// style.
		/// </summary>
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public Font font { get; set; }
		public float fixedHeight { get; set; }
		public float fixedWidth { get; set; }
	}
	public sealed class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}
	/// <summary>
	/// Immediate-mode GUI: nothing is drawn; a button or a selection grid answers a tap (the touch let go this
	/// frame) inside its rect, in screen pixels from the top left, inside a scroll view its offset.
	/// </summary>
	public static class GUI
	{
		static readonly Rect s_Screen = new Rect(0, 0, float.MaxValue, float.MaxValue);
		static Rect s_Clip = s_Screen;
		static Vector2 s_Offset;

		/// <summary>Where a tap let go this frame falls in the GUI's space; false when none, or outside the scroll view.</summary>
		static bool Tap(out Vector2 p)
		{
			Vector2 screen = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			p = screen + s_Offset;
			return Input.GetMouseButtonUp(0) && s_Clip.Contains(screen);
		}

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void Label(Rect r, string text) { }
		public static void Label(Rect r, string text, GUIStyle style) { }
		public static void Box(Rect r, string text) { }
		public static void DrawTexture(Rect r, Texture t) { }
		public static bool Button(Rect r, string text) { Vector2 p; return Tap(out p) && r.Contains(p); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
		/// <summary>The cell tapped (xCount cells a row, the rows sharing r's height), else the selection handed in.</summary>
		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount)
		{
			Vector2 p;
			if (!Tap(out p) || !r.Contains(p)) return selected;
			int rows = (texts.Length + xCount - 1) / xCount;
			// The tap's row and column each come from its place in r. For example, with 5 texts,
			// xCount 2 and r at 0,0 sized 200 by 300, there are 3 rows; a tap at 150,250 gives row
			// 2 and column 1, so cell 5, which is not below 5, and the selection handed in is
			// returned.
			int cell = (int)((p.y - r.y) * rows / r.height) * xCount + (int)((p.x - r.x) * xCount / r.width);
			return cell < texts.Length ? cell : selected;
		}
		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style) { return SelectionGrid(r, selected, texts, xCount); }
		/// <summary>Until EndScrollView, only taps inside position count, and the view's point viewRect's corner plus scrollPosition sits at position's corner.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			s_Clip = position;
			s_Offset = scrollPosition + viewRect.position - position.position;
			// The position comes back unchanged, so the view never scrolls by dragging as in
			// Unity.
			return scrollPosition;
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysH, bool alwaysV) { return BeginScrollView(position, scrollPosition, viewRect); }
		/// <summary>
		/// Resets to the whole screen, so scroll views cannot be nested as they can in Unity.
		/// </summary>
		public static void EndScrollView() { s_Clip = s_Screen; s_Offset = Vector2.zero; }
		/// <summary>
		/// Gives the text back unchanged; nothing is typed into it.
		/// </summary>
		public static string TextField(Rect r, string text) { return text; }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; }
		public float planeDistance { get; set; }
		public float scaleFactor { get; set; } = 1f;
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Profiling
{
	/// <summary>
	/// Every size figure here is the managed heap from GC.GetTotalMemory, not Unity's own memory
	/// statistics, and samples do nothing.
	/// </summary>
	public static class Profiler
	{
		public static long usedHeapSize { get { return GC.GetTotalMemory(false); } }
		public static long usedHeapSizeLong { get { return GC.GetTotalMemory(false); } }
		public static uint GetMonoHeapSize() { return (uint)GC.GetTotalMemory(false); }
		public static uint GetMonoUsedSize() { return (uint)GC.GetTotalMemory(false); }
		public static long GetMonoHeapSizeLong() { return GC.GetTotalMemory(false); }
		public static long GetMonoUsedSizeLong() { return GC.GetTotalMemory(false); }
		public static uint GetTotalAllocatedMemory() { return (uint)GC.GetTotalMemory(false); }
		public static uint GetTotalReservedMemory() { return (uint)GC.GetTotalMemory(false); }
		public static long GetTotalAllocatedMemoryLong() { return GC.GetTotalMemory(false); }
		public static long GetTotalReservedMemoryLong() { return GC.GetTotalMemory(false); }
		public static void BeginSample(string name) { }
		public static void EndSample() { }
	}
}

namespace UnityEngine.Assertions
{
	public static class Assert
	{
		public static void IsTrue(bool condition) { if (!condition) throw new AssertionException("Assertion failed: expected true"); }
		public static void IsTrue(bool condition, string message) { if (!condition) throw new AssertionException(message); }
		public static void IsFalse(bool condition) { IsTrue(!condition); }
		public static void IsFalse(bool condition, string message) { IsTrue(!condition, message); }
		public static void IsNotNull(object value) { IsTrue(value != null && !(value is Object && (Object)value == null), "Assertion failed: value is null"); }
		public static void IsNotNull(object value, string message) { IsTrue(value != null && !(value is Object && (Object)value == null), message); }
		public static void IsNull(object value) { IsTrue(value == null || (value is Object && (Object)value == null), "Assertion failed: value is not null"); }
		public static void AreEqual<T>(T expected, T actual) { IsTrue(Equals(expected, actual), "Assertion failed: " + expected + " != " + actual); }
		public static void AreEqual<T>(T expected, T actual, string message) { IsTrue(Equals(expected, actual), message); }
		public static void AreNotEqual<T>(T expected, T actual) { IsTrue(!Equals(expected, actual), "Assertion failed: values are equal"); }
	}
	public class AssertionException : Exception { public AssertionException(string message) : base(message) { } }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene
	{
		public string name { get; internal set; }
		/// <summary>
		/// Always reports loaded, with build index 0, not the scene's index in the build.
		/// </summary>
		public bool isLoaded { get { return true; } }
		public int buildIndex { get { return 0; } }
	}
	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Engine.CurrentScene }; }
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
		/// <summary>
		/// Additive is ignored and the scene loads as in Single.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Application.LoadLevel(sceneName); }
		/// <summary>
		/// The load happens before this returns, and the operation is already done.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName) { Application.LoadLevel(sceneName); return new AsyncOperation { isDone = true }; }
	}
}
