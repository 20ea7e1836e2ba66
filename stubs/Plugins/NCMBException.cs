// Stands in for NCMBException of the NIFCLOUD mobile backend SDK (only what src/NCMB names).
using System;

namespace NCMB
{
	/// <summary>An error of a backend call: an error code and a message.</summary>
	public class NCMBException : Exception
	{
		private string _errorCode;
		private string _errorMessage;

		public NCMBException() : base() { _errorCode = ""; _errorMessage = ""; }
		public NCMBException(Exception error) : base(error != null ? error.Message : "", error) { _errorCode = ""; _errorMessage = error != null ? error.Message : ""; }
		public NCMBException(string message) : base(message) { _errorCode = ""; _errorMessage = message; }

		public string ErrorCode { get { return _errorCode; } set { _errorCode = value; } }
		public string ErrorMessage { get { return _errorMessage; } set { _errorMessage = value; } }
		public override string Message { get { return _errorMessage; } }
	}
}
