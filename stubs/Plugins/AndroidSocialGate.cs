// Stand-in for the native share plug-in: there is no system share sheet, so it prints what would be shared.
using UnityEngine;

/// <summary>
/// Opens the system's share sheet with a title, a text and an image.
/// </summary>
public static class AndroidSocialGate
{
	public static void StartShareIntent(string _title, string _text, string _image)
	{
		Debug.Log("Share: " + _title + " | " + _text + " | " + _image);
	}
}
