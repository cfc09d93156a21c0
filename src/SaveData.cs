/*
 * Serializable record that SaveSystem writes as JSON and reads back; the public fields are what
 * JsonUtility stores.
 */
using UnityEngine;

[System.Serializable]
public class SaveData
{
    public long currency;
    public int level;

    public int[] inventoryArtifacts;

    public int floorCount;
    public int[] floorUpgrades;
    /// <summary>
    /// Per shaft, an index into ArtifactList.artifacts, or -1 for none.
    /// </summary>
    public int[] floorArtifacts;

    public SaveData(long currency, int level, int[] inventoryArtifacts, int floorCount, int[] floorUpgrades, int[] floorArtifacts)
    {
        this.currency = currency;
        this.level = level;
        
        this.floorCount = floorCount;
        this.floorUpgrades = floorUpgrades;

        this.inventoryArtifacts = inventoryArtifacts;
        this.floorArtifacts = floorArtifacts;

    }
}
