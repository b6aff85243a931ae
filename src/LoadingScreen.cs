using UnityEngine;

public class LoadingScreen : WelbeVel.Singleton<LoadingScreen>
{
	/// <summary>
	/// Loads the level asynchronously.
	/// </summary>
	public void Load(string level)
	{
		Debug.Log("Loading " + level + "...");
		Application.LoadLevelAsync(level);
	}
}
