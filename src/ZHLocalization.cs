using UnityEngine;

// The language suffix of the localized sprite names.
public static class ZHLocalization
{
	public static string GetLanguageAB(SystemLanguage language)
	{
		if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)
			return "zh";
		return "en";
	}
}
