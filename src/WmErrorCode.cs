/// <summary>
/// These are public static fields that are not readonly, so any code can reassign them and every
/// comparison would follow the new value.
/// </summary>
public static class WmErrorCode 
{
	/**
	 * Indicates no error.
	 */
	public static long WM_ERR_SUCCESS;

	/**
		* Indicates user authentication failure.
		*/
	public static long WM_ERR_AUTH_FAILURE = 0x10000001;

	/**
	* Indicates that an API method was called with an invalid parameter.
	*/
	public static long WM_ERR_INVALID_PARAMETER = 0x10000002;

	/**
	* Indicates that the requested action is not supported.
	* This error may be due to an unsupported url in open api function or callback
	* or an unsupported Exchange Rate in function.
	*/
	public static long WM_ERR_NOT_SUPPORTED = 0x10000003;

	/**
	* Indicates network failure.
	*/
	public static long WM_ERR_NETWORK_FAILURE = 0x10000004;

	/**
	* Indicates a timeout.
	*/
	public static long WM_ERR_TIMEOUT = 0x10000005;

	/**
	* Indicates connection failure.
	*/
	public static long WM_ERR_CONNECTION_FAILURE = 0x10000006;

	/**
	* Indicates the failure in parsing JSON data.
	*/
	public static long WM_ERR_PARSING_FAILURE = 0x10000007;

	/**
	* Indicates that the client version number is lower than that of
	* the ValvoToGate server setting.
	*/
	public static long WM_ERR_INVALID_VERSION = 0x10000008;

	/**
	* Indicates that the ValvoTo Gate, or the service in ValvoTo Gate,
	* is under maintenance.
	*/
	public static long WM_ERR_UNDER_MAINTENANCE = 0x10000009;

	/**
	* Indicates that the user has canceled an operation.
	* For example, if a user closes the ValvoTo Gate sign-in prompt
	* without signing in, this error code is returned.
	*/
	public static long WM_ERR_USER_CANCELED = 0x1000000A;

	/**
	* Indicates that the ValvoTo Gate service is closed.
	*/
	public static long WM_ERR_SERVICE_CLOSED = 0x1000000B;

	/**
	* Indicates an I/O error.
	* For example, if a media file could not be opened due to an
	* out-of-memory issue, this error code is returned.
	*/
	public static long WM_ERR_IO_ERROR = 0x1000000C;

	/**
	* Indicates that the ValvoTo Gate server has sent a response that
	* does not match the expected result.
	*/
	public static long WM_ERR_INVALID_SERVER_RESPONSE = 0x1000000D;

	/**
	* Indicates that the wm_init() function, which is used for
	* initializing the ValvoTo Gate feature, was not called or failed.
	*/
	public static long WM_ERR_NOT_INITIALIZED = 0x1000000E;

	/**
	* Indicates that a previous ValvoTo Gate job is in progress.
	* This error code was made instead of WM_ERR_BUSY
	* because there is already such an error code defined.
	*/
	public static long WM_ERR_OPERATION_IN_PROGRESS = 0x1000000F;
	
	/**
	* Indicates ValvoTo Gate service is unavailable because the current player is restricted.
	* With a detail object distinguishing the reason between Account and Device.
	*/
	public static long WM_ERR_RESTRICTED_PLAYER = 0x10000011;


	/**
	* PROMOTION owned ERRORCODE
	* 
	* HTTP 400(if invalid_promotion)
	*/
	public static long WM_ERR_INVALID_PROMOTION = 0x20000001;

	/// <summary>
	/// unchecked keeps the 32-bit all-ones pattern as the positive long 4294967295, not -1.
	/// </summary>
	public static long WM_ERR_UNKNOWN = unchecked((long)0xFFFFFFFFL);
}
