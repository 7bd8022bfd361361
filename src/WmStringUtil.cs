/*
 * Offers a null-or-empty test and builds a bracketed, comma-separated list of quoted strings.
 */
using System.Text;

public class WmStringUtil
{
	public WmStringUtil()
	{
	}


	public static bool isEmpty(string checkString)
	{
		if (checkString == null)
			return true;
		
		// Whitespace-only strings count as non-empty.
		if (checkString.Length < 1)
			return true;
		
		return false;
	}
	
	public static string ConvertStringArrayToString(string[] array)
	{
		StringBuilder strBuilder = new StringBuilder();
		strBuilder.Append("[");
		
		bool first = true;
		foreach (string temp in array)
		{            
			if (!first)
			{
				strBuilder.Append(',');
			}
			first = false;
			
			// {"a","b"} gives ["a","b"], and an empty array gives [].
			strBuilder.Append ("\"" + temp + "\"");
		}
		
		strBuilder.Append("]");
		
		return strBuilder.ToString();
	}
}
