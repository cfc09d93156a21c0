/*
 * Keeps the player's artifacts as a list of wrapper items. AddArtifact appends, so indexes follow
 * insertion order, and duplicates are kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public List<InventoryItem> items = new List<InventoryItem>();

    public void AddArtifact(Artifact artifact)
    {
        InventoryItem item = new InventoryItem();
        item.artifact = artifact;
        items.Add(item);
    }
}

[System.Serializable]
public class InventoryItem
{
    public Artifact artifact;
}
