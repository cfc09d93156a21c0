/*
 * Restores a saved game into the scene and writes it back to disk on a timer and on quit. Start
 * rebuilds the mine through ShaftGenerator only on the first load of the process, then refills the
 * Inventory. SaveData stores artifacts as their positions in ArtifactList. The static restart flag
 * is the state shared across scene reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutoSaver : MonoBehaviour
{
    private float autoSaveCooldown = 5f;
    /// <summary>
    /// Counts down to the next save; starting at 10 puts the first autosave after ten seconds, and
    /// later ones every autoSaveCooldown seconds.
    /// </summary>
    private float currentAutoSaveCooldown = 10f;

    public GameObject carryOn;
    /// <summary>
    /// Static, so it keeps its value when the scene reloads; once true, Start skips rebuilding
    /// shafts and only restores the inventory.
    /// </summary>
    public static bool restart = false;

    //sets the mine and inventory to how it was saved. or it prepares it to eventually be set
    public void Start()
    {
        SaveData data = SaveSystem.LoadGame();
        if (data != null)
        {
            Inventory inventory = FindObjectOfType<Inventory>();
            if (!restart)
            {
                ShaftGenerator generator = FindObjectOfType<ShaftGenerator>();
                // Set before any shaft is added, because AddNewShaft compares mineDepth with
                // maxDepth to choose a mine or the hero shaft.
                generator.maxDepth = data.level;
                for (int i = 0; i < data.floorCount; i++)
                {
                    generator.AddNewShaft();
                    // Artifacts and upgrades are restored only for indices below maxDepth - 1;
                    // other shafts are added as built.
                    if (i < generator.maxDepth -1)
                    {
                        if (data.floorArtifacts[i] >= 0)
                        {
                            generator.shafts[i].artifact = FindObjectOfType<ArtifactList>().artifacts[data.floorArtifacts[i]];
                            generator.shafts[i].artifactImage.gameObject.SetActive(true);
                            generator.shafts[i].artifactImage.sprite = generator.shafts[i].artifact.artifact;
                            generator.shafts[i].artifact.Set(generator.shafts[i]);

                        }
                        // Replays level - 1 purchases, topping up gold by the shaft's cost before
                        // each buy; a saved level of 3 runs the loop twice.
                        for (int u = 0; u < data.floorUpgrades[i] -1; u++)
                        {
                            generator.currency.gold += generator.shafts[i].cost;
                            generator.shafts[i].buyUpgrade();
                        }
                        
                    }
                }
                // Overwrites whatever gold the replayed purchases left, so the saved amount is
                // exact.
                generator.currency.gold = data.currency;
                restart = true;
            }

            // Runs on every load, even when restart is set, so saved artifacts are re-added each
            // time the scene starts.
            for (int i = 0; i < data.inventoryArtifacts.Length; i++)
            {
                inventory.AddArtifact(FindObjectOfType<ArtifactList>().artifacts[data.inventoryArtifacts[i]]);
            }

            if (FindObjectOfType<DontDestroy>().restartArtifact != null)
            {
                inventory.AddArtifact(FindObjectOfType<DontDestroy>().restartArtifact);
                FindObjectOfType<DontDestroy>().restartArtifact = null;
            }

            Debug.Log("Data loaded...");
        }
    }

    public void Update()
    {
        //saves every 5 seconds
        if (currentAutoSaveCooldown > 0)
        {
            currentAutoSaveCooldown -= Time.deltaTime;
            if (currentAutoSaveCooldown <= 0)
            {
                SaveData();
                // Adding instead of resetting carries the overshoot over: a cooldown of -0.02
                // becomes 4.98.
                currentAutoSaveCooldown += autoSaveCooldown;
            }

        }
        
    }

    public void OnApplicationQuit()
    {
        SaveData();
    }

    //reset your progress
    public void ClearData()
    {
        SaveSystem.ClearGame();
        Destroy(FindObjectOfType<DontDestroy>().gameObject);
        SceneManager.LoadScene(0);

    }

    // saves your game
    public void SaveData()
    {
        Debug.Log("Saving data...");
        ShaftGenerator generator = FindObjectOfType<ShaftGenerator>();
        Inventory inventory = FindObjectOfType<Inventory>();

        int[] savedInventoryArtifacts = new int[inventory.items.Count];
        int[] savedShaftsArtifacts = new int[generator.shafts.Count];
        int[] savedShaftsLevels = new int[generator.shafts.Count];


        for (int i = 0; i < generator.shafts.Count; i++)
        {
            savedShaftsLevels[i] = generator.shafts[i].lvl;

            // -1 marks a shaft with no matching artifact; Start skips negative indices.
            savedShaftsArtifacts[i] = -1;
            for (int u = 0; u < FindObjectOfType<ArtifactList>().artifacts.Count; u++)
            {
                if (FindObjectOfType<ArtifactList>().artifacts[u].Equals(generator.shafts[i].artifact))
                {
                    // With no break, the last matching index is kept if several entries match.
                    savedShaftsArtifacts[i] = u;
                }
            }
        }

        for (int i = 0; i < inventory.items.Count; i++)
        {
            for (int u = 0; u < FindObjectOfType<ArtifactList>().artifacts.Count; u++)
            {
                if (FindObjectOfType<ArtifactList>().artifacts[u].Equals(inventory.items[i].artifact))
                {
                    savedInventoryArtifacts[i] = u;
                }
            }
        }

        // Argument order follows the SaveData constructor; mineDepth - 1 becomes floorCount, the
        // number of AddNewShaft calls Start replays.
        SaveSystem.SaveGame((long)generator.currency.gold, generator.maxDepth, savedInventoryArtifacts, generator.mineDepth -1, savedShaftsLevels, savedShaftsArtifacts);
    }

    public void Deb(Artifact artifact)
    {
        FindObjectOfType<Inventory>().AddArtifact(artifact);
    }
}
