/*
 * Holds per-floor tables of upgrade cost, revenue and time, filled from json. Each row carries an
 * id and the fifty fixed fields lvl1 to lvl50, one for each level.
 */
using UnityEngine;

public class ShaftsData : ScriptableObject
{
    //indexed by floor. costs and revenues in 100.000 gold, times in seconds
    public ShaftLevels[] cost;
    public ShaftLevels[] revenue;
    public ShaftLevels[] time;
}

[System.Serializable]
public class ShaftLevels
{
    public int id;
    public float lvl1, lvl2, lvl3, lvl4, lvl5, lvl6, lvl7, lvl8, lvl9, lvl10;
    public float lvl11, lvl12, lvl13, lvl14, lvl15, lvl16, lvl17, lvl18, lvl19, lvl20;
    public float lvl21, lvl22, lvl23, lvl24, lvl25, lvl26, lvl27, lvl28, lvl29, lvl30;
    public float lvl31, lvl32, lvl33, lvl34, lvl35, lvl36, lvl37, lvl38, lvl39, lvl40;
    public float lvl41, lvl42, lvl43, lvl44, lvl45, lvl46, lvl47, lvl48, lvl49, lvl50;
}
