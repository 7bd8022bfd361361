/*
 * Filters log messages by a static threshold before passing them to LogManager, with one method
 * per level from verbose to error. A message is shown when its level is at or above the threshold.
 * The threshold starts at ERROR, so by default only e prints. Lowering it to DEBUG or below also
 * initializes WmCore's game object and sends a synchronous debug-mode request.
 */
using EvriZa.JSON;

public class WmLog 
{
	public enum Log
	{
		VERBOSE,
		DEBUG,
		INFO,
		WARN,
		ERROR,
		ASSERT
	}
	
	
	public static readonly int VERBOSE  = 0;
	public static readonly int DEBUG    = 1;
	public static readonly int INFO     = 2;
	public static readonly int WARN     = 3;
	public static readonly int ERROR    = 4;
	public static readonly int ASSERT   = 5;
	
    static int loggingLevel = ERROR;
    
    ///////////////////////////////////////////////////////////////////////////
    // set/get/check methods
    ///////////////////////////////////////////////////////////////////////////
    
    public static void setLoggingLevel(int level)
    {
        loggingLevel = level;
        
        // Each call at this level repeats the request; setLoggingLevel(WARN), by contrast, shows w
        // and e only and sends nothing.
        if (level <= DEBUG)
        {
			WmCore.initGameObject();
            JSONObject jsonObject = new JSONObject();
            jsonObject.Add ("uri", "cyronex://debugMode");
            WmInterfaceBroker.getInstance.requestSync(jsonObject.ToString());
        }
    }

    public static int getLoggingLevel()
    {
        return loggingLevel;
    }
    
    ///////////////////////////////////////////////////////////////////////////
    // private methods
    ///////////////////////////////////////////////////////////////////////////
    
    private WmLog()
    {
    }

	private static bool isLoggable(int level)
    {
        // At ASSERT (5) even e is suppressed, since 4 is below 5.
        return (level >= loggingLevel) ? true : false;
    }

	public static void v(string tag, string msg)
	{
		if (isLoggable(VERBOSE))
        {
			LogManager.ShowLog(tag + " " + msg);
        }
	}

    public static void d(string tag, string msg)
    {
		if (isLoggable(DEBUG))
        {
			LogManager.ShowLog(tag + " " + msg);
        }
    }

    public static void i(string tag, string msg)
    {
		if (isLoggable(INFO))
        {
			LogManager.ShowLog(tag + " " + msg);
        }
    }

    public static void w(string tag, string msg)
    {
		if (isLoggable(WARN))
        {
			LogManager.ShowLogWarning(tag + " " + msg);
        }
    }

    public static void e(string tag, string msg)
    {
		if (isLoggable(ERROR))
        {
			LogManager.ShowLogError(tag + " " + msg);
        }
    }
}
