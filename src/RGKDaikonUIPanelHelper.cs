using UnityEngine;

/// <summary>
/// Shows its panel on Start when AutoShow is set.
/// </summary>
public class RGKDaikonUIPanelHelper : MonoBehaviour
{
	public bool AutoShow = false;

	private void Start()
	{
		if (AutoShow)
		{
			GetComponent<dfControl>().Show();
		}
	}
}
