/*
 * Builds the game's objects in code, as the scene would hold them, and registers that builder as
 * build index 0, so loading scene 0 clears all but kept objects and runs Build again. Components
 * added to objects in the scene wake at once, Awake then OnEnable. Start waits for the first frame
 * and runs in creation order, so the order of statements here sets the order of those calls. The
 * shaft and dungeon prefabs are taken out of the scene, so their components do not wake until
 * Instantiate copies them in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// what the Unity scene and its prefabs hold: the game's objects, wired as the editor would
public static class Scene
{
    //registers the scene as build index 0 and builds it
    public static void Load()
    {
        // Registered before building, so a later SceneManager.LoadScene(0) reaches this same
        // method.
        Engine.scenes[0] = Build;
        Build();
    }

    public static void Build()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Movement>();

        CurrencyHandler currency = new GameObject("Currency").AddComponent<CurrencyHandler>();
        currency.storage = currency.gameObject.AddComponent<Storage>();

        GameObject addShaftButton = new GameObject("Add Shaft");
        addShaftButton.AddComponent<Button>();
        // Screen reads the add-shaft price from this child's Text.
        Child(addShaftButton, "Price").AddComponent<Text>();

        new GameObject("Inventory").AddComponent<Inventory>();
        ArtifactList list = new GameObject("Artifacts").AddComponent<ArtifactList>();
        // Order matters: saves keep an artifact's index, and "deb K" picks by this order.
        list.artifacts = new List<Artifact>
        {
            NewArtifact("Golden Pick", 50, 0, 0, 0, false),
            NewArtifact("Lucky Coin", 0, 20, 0, 0, false),
            NewArtifact("Old Lantern", 0, 0, 2, 0, false),
            NewArtifact("Swift Boots", 0, 0, 0, 25, false),
            NewArtifact("Hourglass", 0, 0, 0, 0, true),
        };

        ArtifactPicker picker = new GameObject("Artifact Picker").AddComponent<ArtifactPicker>();
        picker.panel = Child(picker.gameObject, "Panel");
        picker.panel.AddComponent<Text>();
        // Hidden until LoadInventory opens it; Run accepts "pick" only while it is active.
        picker.panel.SetActive(false);

        // Its Awake runs inside AddComponent and marks the object kept, so a scene load leaves it
        // in place.
        new GameObject("DontDestroy").AddComponent<DontDestroy>();
        new GameObject("AutoSaver").AddComponent<AutoSaver>(); //its Start runs before the generator's

        ShaftsData data = ScriptableObject.CreateInstance<ShaftsData>();
        // Read from the executable's folder; a missing file throws and stops the build. Only
        // public fields are copied into data.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ShaftsData.json")), data);
        ShaftGenerator generator = new GameObject("Shaft Generator").AddComponent<ShaftGenerator>();
        // These fields are set after AddComponent, so an Awake on the generator would run before
        // them. Start, in the first frame, sees them all.
        generator.shafts = new List<ShaftHandler>();
        generator.mineDepth = 1;
        generator.shaft = ShaftPrefab();
        generator.dungeon = DungeonPrefab();
        generator.currency = currency;
        generator.camera = camera;
        generator.addShaftButton = addShaftButton;
        // The private field is set by reflection, by name. If it is renamed, GetField gives null
        // and SetValue throws NullReferenceException.
        typeof(ShaftGenerator).GetField("data", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(generator, data);
    }

    static GameObject ShaftPrefab()
    {
        // Taken out of the scene, so the components added below are not woken. The children leave
        // the scene with it, as SetParent moves them under it.
        GameObject shaft = Engine.Prefab(new GameObject("Shaft"));
        ShaftHandler handler = shaft.AddComponent<ShaftHandler>();
        handler.lvl = 1;
        GameObject upgrade = Child(shaft, "Upgrade");
        upgrade.AddComponent<Button>();
        // The cost text sits under the upgrade button, so GetComponentInParent<Button> from it
        // reaches that button.
        handler.txt_cost = Child(upgrade, "Cost").AddComponent<Text>();
        handler.txt_lvl = Child(shaft, "Level").AddComponent<Text>();
        handler.txt_revenue = Child(shaft, "Revenue").AddComponent<Text>();
        handler.progressFill = Child(shaft, "Progress").AddComponent<Image>();
        handler.artifactImage = Child(shaft, "Artifact").AddComponent<Image>();
        // Hidden until an artifact is put on the shaft.
        handler.artifactImage.gameObject.SetActive(false);
        handler.room = Child(shaft, "Room").AddComponent<ShaftRoomSelector>();
        // All four rooms start active; Screen names the first active one.
        handler.room.rockShaft = Child(handler.room.gameObject, "rock");
        handler.room.lavaShaft = Child(handler.room.gameObject, "lava");
        handler.room.evilShaft = Child(handler.room.gameObject, "evil");
        handler.room.crystalShaft = Child(handler.room.gameObject, "crystal");
        return shaft;
    }

    static GameObject DungeonPrefab()
    {
        GameObject dungeon = Engine.Prefab(new GameObject("Dungeon"));
        dungeon.AddComponent<SaveHero>();
        // SetCost and Screen read the price from this child.
        Child(dungeon, "Price").AddComponent<Text>();
        return dungeon;
    }

    static GameObject Child(GameObject parent, string name)
    {
        // Enters the scene when made, and leaves it again in SetParent when the parent is a
        // prefab.
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static Artifact NewArtifact(string name, float goldMultiplier, float costChange, float levelMultiplier, float speedMultiplier, bool doupleLoadSpeed)
    {
        Artifact artifact = ScriptableObject.CreateInstance<Artifact>();
        artifact.name = name;
        artifact.artifact = new Sprite(); //blank placeholder
        artifact.goldMultiplier = goldMultiplier;
        artifact.costChange = costChange;
        artifact.levelMultiplier = levelMultiplier;
        artifact.speedMultiplier = speedMultiplier;
        artifact.doupleLoadSpeed = doupleLoadSpeed;
        return artifact;
    }
}
