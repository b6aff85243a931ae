using UnityEngine;

/// <summary>
/// The track and race an event panel or race button stands for.
/// </summary>
public class RGKRaceProperties : MonoBehaviour
{
	public GameDataItems.TrackData TrackData;
	public GameDataItems.RaceData RaceData;
}
