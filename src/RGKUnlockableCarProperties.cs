using UnityEngine;

/// <summary>
/// The car a car panel stands for.
/// </summary>
public class RGKUnlockableCarProperties : MonoBehaviour
{
	public GameDataItems.CarData CarData;
}
