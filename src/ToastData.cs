/// <summary>
/// A message for ToastUI: its text, the kind of global message (EGlobalMessageType, as an int)
/// and where it may show (in battle, out of it, or both).
/// </summary>
public class ToastData
{
	public string Message = string.Empty;
	public int Type;
	public EGlobalMessageOutputType OutputType = EGlobalMessageOutputType.INOUT;

	public ToastData(string message, int type, int outputType)
	{
		Message = message;
		Type = type;
		OutputType = (EGlobalMessageOutputType)outputType;
	}

	public ToastData(ToastData other)
	{
		Message = other.Message;
		Type = other.Type;
		OutputType = other.OutputType;
	}
}
