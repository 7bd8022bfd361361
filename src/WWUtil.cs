/*
 * Formats decimals and gold amounts by the current language code, with separator sets built once
 * on first use and shared by all calls. Decimals always show two places with no grouping, and
 * integers group by thousands. German and Turkish share the Italian set, "br" shares the
 * Portuguese one, and unknown codes use English.
 */
using System;
using System.Globalization;


public class WWUtil
{
	static NumberFormatInfo nf_en		= new NumberFormatInfo();
    static NumberFormatInfo nf_fr		= new NumberFormatInfo();
    static NumberFormatInfo nf_es		= new NumberFormatInfo();
    static NumberFormatInfo nf_it		= new NumberFormatInfo();
	static NumberFormatInfo nf_pt		= new NumberFormatInfo();
    /// <summary>
    /// Stays false until CheckInitialize fills the format objects, which every Get calls before
    /// formatting.
    /// </summary>
    static bool init					= false;


	private static void InitNumberFormatInfo()
    {
        nf_en.NumberDecimalSeparator = ".";
        nf_en.NumberGroupSeparator = ",";
        int[] en = { 3 };
        nf_en.NumberGroupSizes = en;

        nf_fr.NumberDecimalSeparator = ",";
        nf_fr.NumberGroupSeparator = " ";
        int[] fr = { 3 };
        nf_fr.NumberGroupSizes = fr;

        nf_es.NumberDecimalSeparator = ",";
        nf_es.NumberGroupSeparator = " ";
        int[] es = { 3 };
        nf_es.NumberGroupSizes = es;

        nf_it.NumberDecimalSeparator = ",";
        nf_it.NumberGroupSeparator = ".";
        int[] it = { 3 };
        nf_it.NumberGroupSizes = it;

		nf_pt.NumberDecimalSeparator = ",";
		nf_pt.NumberGroupSeparator = ".";
		int[] pt = { 3 };
		nf_pt.NumberGroupSizes = pt;
    }

	private static void CheckInitialize()
    {
        if (init == false)
        {
            InitNumberFormatInfo();
            init = true;
        }
    }
	
	private static string Get(string lang, float value)
    {
        CheckInitialize();

        switch (lang)
        {
            case "en":
                // "f2" never groups, so 1234.5 gives "1234.50" here and "1234,50" in French.
                return value.ToString("f2", nf_en);
            case "fr":
                return value.ToString("f2", nf_fr);
            case "es":
                return value.ToString("f2", nf_es);
            case "it":
            case "de":
            case "tr":
                return value.ToString("f2", nf_it);
            case "pt":
                return value.ToString("f2", nf_pt);
			case "br":
				return value.ToString("f2", nf_pt);
            default:
                return value.ToString("f2", nf_en);
        }
    }

	private static string Get(string lang, int value)
    {
        CheckInitialize();

        switch (lang)
        {
            case "en":
				// "n0" inserts group separators: 1234567 gives "1,234,567", or "1 234 567" in
				// French.
				return value.ToString("n0", nf_en);
            case "fr":
                return value.ToString("n0", nf_fr);
            case "es":
				// Below 10000, including every negative value, "g" gives plain digits with the
				// current culture's sign, so 9999 shows as "9999" while 12345 shows as "12 345".
				if(value < 10000) return value.ToString("g");
				else return value.ToString("n0", nf_es);
            case "it":
            case "de":
            case "tr":
				// The same threshold applies here, so 12345 shows as "12.345" for these three
				// codes.
				if(value < 10000) return value.ToString("g");
                else return value.ToString("n0", nf_it);
            case "pt":
				return value.ToString("n0", nf_pt);
			case "br":
				return value.ToString("n0", nf_pt);
            default:
				return value.ToString("n0", nf_en);
        }
    }
	
	public static string GetDecimal(float value)
	{
	    return Get (StringDictionary.LanguageCode.ToLower(), value);
	}

	public static string GetGold(int value)
	{
		return Get(StringDictionary.LanguageCode.ToLower(), value);
	}
}
