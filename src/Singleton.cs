using UnityEngine;

namespace WelbeVel
{
	/// <summary>
	/// The one T of the game, made on a new kept object when there is none.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance;

		public static T instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(_instance);
				}
				return _instance;
			}
		}
	}
}
