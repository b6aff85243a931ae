/*
 * Holds the list of car model data entries set on this component.
 */
using System;
using UnityEngine;

[Serializable]
public class VehicleModels : MonoBehaviour
{
    public GameDataItems.CarModelData[] Cars;
}
