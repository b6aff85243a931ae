/*
 * Shows championship standings as text rows. Other code fills Items; PopulateGrid then adds one
 * label per item as a child of the dfControl on the same object, using Pos for the row's name and
 * z-index. ClearGrid removes the child rows from the control and destroys them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridDataTemplateChampionship
{
	public int Pos;
	public string PlayerName;
	public string PlayerTeam;
	public int Points;
}

/// <summary>
/// The championship standings: one row of text per item in its scroll panel.
/// </summary>
public class RGKDaikonUIGridChampionship : MonoBehaviour
{
	public List<GridDataTemplateChampionship> Items = new List<GridDataTemplateChampionship>();

	public void ClearGrid()
	{
		dfControl oGrid = GetComponent<dfControl>();
		foreach (dfControl oRow in oGrid.Controls)
		{
			oGrid.RemoveControl(oRow);
			Destroy(oRow.gameObject);
		}
	}

	public void PopulateGrid()
	{
		dfControl oGrid = GetComponent<dfControl>();
		foreach (GridDataTemplateChampionship oItem in Items)
		{
			dfLabel oRow = new GameObject("Row" + oItem.Pos).AddComponent<dfLabel>();
			oRow.Text = String.Format("{0}. {1} ({2}) {3}", oItem.Pos, oItem.PlayerName, oItem.PlayerTeam, oItem.Points);
			oRow.zindex = oItem.Pos;
			oGrid.AddControl(oRow);
		}
	}
}
