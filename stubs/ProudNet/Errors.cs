// Stand-in for ProudNet's error and state reports: ErrorInfo (what the event handlers receive),
// ErrorType, ConnectionState and ServerConnectionState.
namespace Nettention.Proud
{
	/// <summary>
	/// The kinds of outcome this stand-in reports.
	/// </summary>
	public enum ErrorType
	{
		Ok = 0,
		Unexpected,
		/// <summary>The TCP connection to the server could not be made.</summary>
		TCPConnectFailure,
		/// <summary>Client and server were started with different protocol versions.</summary>
		ProtocolVersionMismatch,
		/// <summary>The other end closed the connection.</summary>
		DisconnectFromRemote,
		/// <summary>A stub's handler returned false: the call has no handler assigned.</summary>
		NotImplemented,
		/// <summary>A message was not read as it was written, or no attached stub knows its id.</summary>
		InvalidPacketFormat,
		/// <summary>A handler called from FrameMove threw.</summary>
		ExceptionFromUserFunction,
	}

	/// <summary>
	/// An error, warning or information report.
	/// </summary>
	public class ErrorInfo
	{
		public ErrorType errorType = ErrorType.Ok;
		public ErrorType detailType = ErrorType.Ok;
		public string comment = string.Empty;

		public ErrorInfo()
		{
		}

		public ErrorInfo(ErrorType errorType, string comment)
		{
			this.errorType = errorType;
			this.comment = comment;
		}

		public override string ToString()
		{
			return "ErrorInfo(" + errorType + ", " + detailType + ", \"" + comment + "\")";
		}
	}

	/// <summary>
	/// The state of a client's connection to the server.
	/// </summary>
	public enum ConnectionState
	{
		Disconnected,
		Connecting,
		Connected,
	}

	/// <summary>
	/// Details of the server connection that GetServerConnectionState fills in. This stand-in
	/// carries everything over one TCP connection, so there are none to give.
	/// </summary>
	public class ServerConnectionState
	{
	}
}
