/*
 * Supplies built-in texts for when StringDictionary has no entry, using the current language code
 * lowercased when none is given. Integer keys always come back as their digits, whatever the
 * language. Three string keys map to texts in eight languages. Any other key is returned
 * unchanged, and any other language code gets the key text itself, so the key doubles as the
 * fallback.
 */
using System;


public class StringLocalizeDefault
{
	public static string Get(int key)
	{
		return Get(StringDictionary.LanguageCode.ToLower(), key);
	}

	public static string Get(string language, int key)
	{
        // For example, key 42 returns "42" for every language.
        return key.ToString();
	}

	public static string Get(string key)
	{
		return Get(StringDictionary.LanguageCode.ToLower(), key);
	}

	public static string Get(string language, string key)
	{
		// Matching is exact and case-sensitive, so keys must be passed in the same form as the
		// case labels.
		switch (key)
		{
            //팝업
		    case "게임종료":
                return S_GameEnd(language);
            case "확인":
                return S_OK(language);
            case "취소":
                return S_Cancel(language);

			default:
				return key;
		}
	}

    private static string S_GameEnd(string language)
    {
        // Codes are compared exactly, and only the one-argument overloads lowercase them first, so
        // a code like "br" or "EN" reaches the default.
        switch (language)
        {
            case "en":
                return "Game Over";
            case "fr":
                return "Partie terminée";
            case "it":
                return "Game over";
            case "de":
                return "Ende des Spiels";
            case "es":
                return "Fin del juego";
            case "pt":
                return "Fim do jogo";
            case "ru":
                return "Игра окончена";
            case "tr":
                return "Oyun Bitti";
            default:
                return "게임종료";
        }
    }

    private static string S_OK(string language)
    {
        switch (language)
        {
            case "en":
                return "Confirm";
            case "fr":
                return "Confirmer";
            case "it":
                return "Conferma";
            case "de":
                return "Bestätigen";
            case "es":
                return "Confirmar";
            case "pt":
                return "Confirmar";
            case "ru":
                return "Подтвердить";
            case "tr":
                return "Onayla";
            default:
                return "확인";
        }
    }

    private static string S_Cancel(string language)
    {
        switch (language)
        {
            case "en":
                return "Cancel";
            case "fr":
                return "Annuler";
            case "it":
                return "Annulla";
            case "de":
                return "Abbrechen";
            case "es":
                return "Cancelar";
            case "pt":
                return "Cancelar";
            case "ru":
                return "Отмена";
            case "tr":
                return "İptal";
            default:
                return "취소";
        }
    }
}
