using UnityEngine;

/// <summary>
/// Game-wide settings.
/// </summary>
public static class Define
{
	/// <summary>
	/// Every system language but Japanese shows the English texts.
	/// </summary>
	public static bool IsEnglishLanguage()
	{
		return Application.systemLanguage != SystemLanguage.Japanese;
	}
}
