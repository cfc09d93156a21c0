using UnityEngine;
using UnityEngine.UI;

public class ArtifactPicker : MonoBehaviour
{
    public ShaftHandler currentShaft;
    public GameObject panel;

    //opens the panel with the artifacts of the inventory
    public void LoadInventory()
    {
        Inventory inventory = FindObjectOfType<Inventory>();
        string list = "";
        for (int i = 0; i < inventory.items.Count; i++)
        {
            list += i + ": " + inventory.items[i].artifact.name + "\n";
        }
        panel.SetActive(true);
        panel.GetComponentInChildren<Text>().text = list;
    }

    //puts the picked artifact of the inventory on the current shaft
    public void PickArtifact(int index)
    {
        Inventory inventory = FindObjectOfType<Inventory>();
        currentShaft.artifact = inventory.items[index].artifact;
        currentShaft.artifactImage.gameObject.SetActive(true);
        currentShaft.artifactImage.sprite = currentShaft.artifact.artifact;
        currentShaft.artifact.Set(currentShaft);
        inventory.items.RemoveAt(index);
        panel.SetActive(false);
    }
}
