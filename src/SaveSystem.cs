using UnityEngine;
using System.IO;

public static class SaveSystem
{
    private static readonly string fileName = "savegame";
    private static readonly string fileExtension = "riimu";

    //saves the game in a save file. always overwrites
    public static void SaveGame(long currency, int level, int[] inventoryArtifacts, int floorCount, int[] floorUpgrades, int[] floorArtifacts)
    {
        SaveData data = new SaveData(currency, level, inventoryArtifacts, floorCount, floorUpgrades, floorArtifacts);

        // Always replaces the whole file at persistentDataPath/savegame.riimu with the current
        // state as JSON.
        File.WriteAllText(Application.persistentDataPath + "/" + fileName + "." + fileExtension, JsonUtility.ToJson(data));

    }

    //loads the save files. if there is none the game just launches normally
    public static SaveData LoadGame()
    {
        string path = Application.persistentDataPath + "/" + fileName + "." + fileExtension;
        // Without a file, null is returned and the caller skips all restoring.
        if (File.Exists(path))
        {
            SaveData data = JsonUtility.FromJson<SaveData>(File.ReadAllText(path));
            return data;
        }
        Debug.Log("No save found yet!");
        return null;
    }

    // deletes save files
    public static void ClearGame()
    {
        // File.Delete does not throw when the file is already gone.
        File.Delete(Application.persistentDataPath + "/" + fileName + "." + fileExtension);
    }
}
