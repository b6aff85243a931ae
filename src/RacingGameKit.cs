/*
 * Race kinds and speed-trap modes held by RunningRaceData.
 */
namespace RacingGameKit
{
	public enum RaceTypeEnum
	{
		Circuit,
		Point2Point,
		LapKO,
		TimeKO,
		SpeedTrap,
	}

	public enum eSpeedTrapMode
	{
		AvarageSpeed,
		SpeedHunter,
		TotalSpeed,
	}
}
