using UnityEngine;

/// <summary>
/// The data-bound values of the menu: the player's profile and progress as the UI shows them.
/// </summary>
public abstract class RGKGameUISettingsBase : MonoBehaviour
{
	public string m_PlayerName;
	public string m_playerNameTemp;
	public string m_PlayerTeam;
	public string m_PlayerTeamTemp;
	public string m_PlayerCarName;

	public int m_PlayerXP;
	public int m_PlayerXPRaw;
	public int m_PlayerLevel;

	public int m_selectedControl;
	public float m_controlSensitivity;
	public int m_graphQuality;

	/// <summary>
	/// The money shown to the player; it follows the saved amount through the animations.
	/// </summary>
	public long PlayerMoney;

	public AsyncOperation ASyncOp;

	/// <summary>
	/// The saved money.
	/// </summary>
	public long PlayerMoneyOnData
	{
		get { return GameDataItems.RGKGameData.PlayerProgress.PlayerMoney; }
		set { GameDataItems.RGKGameData.PlayerProgress.PlayerMoney = value; }
	}

	/// <summary>
	/// The saved XP.
	/// </summary>
	public int PlayerXpOnData
	{
		get { return GameDataItems.RGKGameData.PlayerProgress.PlayerXP; }
		set { GameDataItems.RGKGameData.PlayerProgress.PlayerXP = value; }
	}

	/// <summary>
	/// Loads the game data and the player's data, then the values shown.
	/// </summary>
	protected void InitData()
	{
		GameDataItems.RGKGameData.LoadGameData();
		GameDataItems.RGKGameData.GetProfileAndProgressFromFile();
		loadValuesFromData();
	}

	protected void loadValuesFromData()
	{
		GameDataItems.PlayerProfileData oProfile = GameDataItems.RGKGameData.PlayerProfile;
		GameDataItems.PlayerProgressData oProgress = GameDataItems.RGKGameData.PlayerProgress;

		m_PlayerName = m_playerNameTemp = oProfile.PlayerName;
		m_PlayerTeam = m_PlayerTeamTemp = oProfile.PlayerTeamName;
		m_selectedControl = oProfile.SettingsSelectedControl;
		m_controlSensitivity = oProfile.SettingsControlSensitivity;
		m_graphQuality = oProfile.SettingsGraphicsQuality;

		m_PlayerXP = oProgress.PlayerXP;
		m_PlayerLevel = oProgress.PlayerLevel;
		PlayerMoney = oProgress.PlayerMoney;
	}

	/// <summary>
	/// Finds a descendant by name, depth first.
	/// </summary>
	protected Transform SearchInChild(Transform Root, string Name)
	{
		foreach (Transform oChild in Root)
		{
			if (oChild.name == Name)
			{
				return oChild;
			}
			Transform oFound = SearchInChild(oChild, Name);
			if (oFound != null)
			{
				return oFound;
			}
		}
		return null;
	}

	/// <summary>
	/// Sets the damage on the car body materials.
	/// </summary>
	protected void ChangeCarDamage(Transform Root, float Damage)
	{
		foreach (MeshRenderer oRenderer in Root.GetComponentsInChildren<MeshRenderer>())
		{
			foreach (Material m in oRenderer.materials)
			{
				if (m.shader.name.Contains("SimBrain/Vehicle/Vehicle Body"))
				{
					m.SetFloat("_Damage", Damage);
				}
			}
		}
	}

	public abstract void GraphicSettingsChanged(dfControl control, float value);
}
