using UnityEngine;

public static class RGKGameDataHelper
{
	/// <summary>
	/// Reads the help text from Resources.
	/// </summary>
	public static string ReadHelpContents()
	{
		return Resources.Load<TextAsset>("Help").text;
	}
}
