using System.Collections.Generic;
using UnityEngine;

//information about a vehicle 
[System.Serializable]
public class VehicleInfo : ItemInfo
{
    /// <summary>
    /// One entry per upgrade level, with price and bonuses for each.
    /// </summary>
    public List<VehicleLevelInfo> levels;
}
