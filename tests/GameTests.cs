/*
 * Drives the game without a screen, through the same commands a player types, and checks gold,
 * shaft levels, texts, artifacts and the save file. Start builds a fresh scene and runs its first
 * frame. Click advances one frame and then runs a command, which must be accepted. The engine, the
 * restart flag and the save path are static and shared, so tests run one at a time, and each test
 * gets its own temporary save folder.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test plays the example's scene through the console's clicks, in a save folder of its own
public class GameTests
{
    /// <summary>
    /// Full path of the save file, used by the tests that check when it is written or deleted.
    /// </summary>
    readonly string save;

    public GameTests()
    {
        // Set before any scene is built, so a save left by another test is never loaded by Start,
        // which does load an existing save (see SavedGameLoadsInANewRun).
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        save = Path.Combine(Application.persistentDataPath, "savegame.riimu");
    }

    // a new run: the scene is built and its first frame runs
    static ShaftGenerator Start()
    {
        // Clearing the flag makes this a normal run; with it set, as in
        // RestartInTheRunKeepsTheInventoryOnly, only the inventory survives.
        AutoSaver.restart = false;
        Engine.Clear();
        Scene.Load();
        // A zero-length first frame runs the scene's setup without any mining progress.
        Engine.Frame(0);
        return Object.FindObjectOfType<ShaftGenerator>();
    }

    static void Click(string command)
    {
        // The zero-length frame lets the scene's per-frame code run between commands; Assert.True
        // fails the test when the command is refused.
        Engine.Frame(0);
        Assert.True(Program.Run(command));
    }

    static Inventory Inventory => Object.FindObjectOfType<Inventory>();

    static Artifact Artifact(int k) => Object.FindObjectOfType<ArtifactList>().artifacts[k];

    [Fact]
    public void NewGameSetsUpTheFirstShaft()
    {
        ShaftGenerator generator = Start();
        ShaftHandler shaft = Assert.Single(generator.shafts);
        Assert.Equal((0, 1, 50_000f), (shaft.floor, shaft.lvl, shaft.cost));
        Assert.True(shaft.room.rockShaft.activeSelf);
        // Prices show in thousands with three decimals: 50,000 is "50.000K" and the revenue of
        // 10,000 is "10.000K".
        Assert.Equal(("50.000K", "1", "10.000K"), (shaft.txt_cost.text, shaft.txt_lvl.text, shaft.txt_revenue.text));
        Assert.Equal("500.000K", generator.addShaftButton.GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void MiningPaysAfterTheLoadTime()
    {
        ShaftGenerator generator = Start();
        // At 1.9 s the bar is over 90% full but nothing is paid yet; at 2.2 s one load of 10,000
        // has paid out.
        Click("wait 1.9");
        Assert.Equal(0, generator.currency.gold);
        Assert.InRange(generator.shafts[0].progressFill.fillAmount, 0.9f, 1f);
        Click("wait 0.3");
        Assert.Equal(10_000, generator.currency.gold);
    }

    [Fact]
    public void UpgradePaysAndRaisesTheLevel()
    {
        ShaftGenerator generator = Start();
        // Gold of 60,000 minus the 50,000 price leaves 10,000, and the next level is priced at
        // 57,000.
        generator.currency.gold = 60_000;
        Click("upgrade 0");
        ShaftHandler shaft = generator.shafts[0];
        Assert.Equal((2, 10_000f, 1), (shaft.lvl, generator.currency.gold, generator.currency.storage.upgradeAmount));
        Assert.Equal(("57.000K", "2"), (shaft.txt_cost.text, shaft.txt_lvl.text));
    }

    [Fact]
    public void ShortGoldRefusesUpgradeAndAdd()
    {
        ShaftGenerator generator = Start();
        // Gold of 49,000 is below both the 50,000 upgrade and the 500,000 shaft, so neither buy
        // happens and the gold is unchanged.
        generator.currency.gold = 49_000;
        Click("upgrade 0");
        Click("add");
        Assert.Equal((1, 1, 49_000f), (generator.shafts.Count, generator.shafts[0].lvl, generator.currency.gold));
    }

    [Fact]
    public void TimesTenPricesAndBuysTenLevels()
    {
        ShaftGenerator generator = Start();
        // The expected x10 price is the sum of lvl1 to lvl10 of the first "cost" entry in
        // ShaftsData.json, each times 100,000. Paying exactly that leaves 0 gold and level 11, and
        // four more x10 buys reach 11 + 40 = 41.
        JsonElement levels = JsonDocument.Parse(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "ShaftsData.json"))).RootElement.GetProperty("cost")[0];
        float tenLevels = Enumerable.Range(1, 10).Sum(l => levels.GetProperty("lvl" + l).GetSingle() * 100000);
        Click("x 10");
        Assert.Equal(tenLevels, generator.shafts[0].cost);
        generator.currency.gold = tenLevels;
        Click("upgrade 0");
        Assert.Equal((11, 0f, 10), (generator.shafts[0].lvl, generator.currency.gold, generator.currency.storage.upgradeAmount));
        generator.currency.gold = 1e12f;
        for (int i = 0; i < 4; i++)
            Click("upgrade 0");
        Assert.Equal(41, generator.shafts[0].lvl);
    }

    [Fact]
    public void AddingShaftsReachesTheDungeon()
    {
        ShaftGenerator generator = Start();
        // The second shaft costs exactly 500,000 and sits on floor 1. The later adds stop at eight
        // shafts, whose rooms go rock, evil, crystal and lava by depth, and then the add button is
        // hidden.
        generator.currency.gold = 500_000;
        Click("add");
        Assert.Equal((2, 1, 0f), (generator.shafts.Count, generator.shafts[1].floor, generator.currency.gold));
        generator.currency.gold = 1e15f;
        for (int i = 0; i < 7; i++)
            Click("add");
        Assert.Equal(new[] { "rock", "rock", "rock", "evil", "evil", "crystal", "crystal", "lava" },
            generator.shafts.Select(s => new[] { s.room.rockShaft, s.room.lavaShaft, s.room.evilShaft, s.room.crystalShaft }.Single(r => r.activeSelf).name));
        Assert.Equal(8, generator.camera.GetComponent<Movement>().floor);
        Assert.False(generator.addShaftButton.activeSelf);
        // "50.000T" is 5e13, which SetCost gives for floor 9: 50,000 × 10^9.
        Assert.Equal("50.000T", Object.FindObjectOfType<SaveHero>().GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void ArtifactIsPickedOntoAShaftAndTakenBack()
    {
        ShaftHandler shaft = Start().shafts[0];
        // deb 0 puts artifact 0 into the inventory, artifact 0 opens the picker for shaft 0, and
        // pick 0 moves item 0 onto that shaft. The next artifact 0 on the occupied shaft puts the
        // artifact back into the inventory and resets its multiplier to 0.
        Click("deb 0");
        Click("artifact 0");
        Click("pick 0");
        Assert.Equal((Artifact(0), 50f), (shaft.artifact, shaft.artifactGoldMultiplier));
        Assert.True(shaft.artifactImage.gameObject.activeSelf);
        Assert.Empty(Inventory.items);
        Assert.False(Object.FindObjectOfType<ArtifactPicker>().panel.activeSelf);
        Click("artifact 0");
        Assert.Equal((null, 0f), (shaft.artifact, shaft.artifactGoldMultiplier));
        Assert.Equal(Artifact(0), Inventory.items.Single().artifact);
    }

    [Fact]
    public void ArtifactEffectsChangePayAndPrice()
    {
        ShaftGenerator generator = Start();
        Click("deb 0");
        Click("artifact 0");
        Click("pick 0");
        // With artifact 0 one load pays 15,000, which is 10,000 × 1.5. With artifact 1, 46,000
        // gold buys level 3 and leaves 400, a price of 45,600, which is 57,000 less 20%.
        Click("wait 2.1");
        Assert.Equal(15_000, generator.currency.gold);
        generator.currency.gold = 50_000;
        Click("upgrade 0");
        Assert.Equal("16.500K", generator.shafts[0].txt_revenue.text);
        Click("artifact 0");
        Click("deb 1");
        Click("artifact 0");
        Click("pick 1");
        generator.currency.gold = 46_000;
        Click("upgrade 0");
        Assert.Equal((3, 400f), (generator.shafts[0].lvl, generator.currency.gold));
    }

    [Fact]
    public void AutoSaveAfterTenSecondsAndOnQuit()
    {
        Start();
        // Nothing is written at 9.9 s. The save exists at 10.1 s, and Quit writes it again after
        // it is deleted.
        Click("wait 9.9");
        Assert.False(File.Exists(save));
        Click("wait 0.2");
        Assert.Equal(1, JsonDocument.Parse(File.ReadAllText(save)).RootElement.GetProperty("floorCount").GetInt32());
        File.Delete(save);
        Engine.Quit();
        Assert.True(File.Exists(save));
    }

    [Fact]
    public void SavedGameLoadsInANewRun()
    {
        ShaftGenerator generator = Start();
        // 1,000,000 − 50,000 for the upgrade − 500,000 for the shaft leaves 450,000. Artifact 2
        // goes onto shaft 1 and artifact 3 stays in the inventory, and the new run must restore
        // all of this.
        generator.currency.gold = 1_000_000;
        Click("upgrade 0");
        Click("add");
        Click("deb 2");
        Click("deb 3");
        Click("artifact 1");
        Click("pick 0");
        Engine.Quit();
        generator = Start();
        Assert.Equal(new[] { 2, 1 }, generator.shafts.Select(s => s.lvl));
        Assert.Equal((null, Artifact(2)), (generator.shafts[0].artifact, generator.shafts[1].artifact));
        Assert.Equal(2f, generator.shafts[1].artifactLevelMultiplier);
        Assert.Equal(450_000f, generator.currency.gold);
        Assert.Equal(Artifact(3), Inventory.items.Single().artifact);
    }

    [Fact]
    public void RestartInTheRunKeepsTheInventoryOnly()
    {
        ShaftGenerator generator = Start();
        generator.currency.gold = 60_000;
        Click("upgrade 0");
        Click("deb 1");
        Engine.Quit();
        // The restart artifact is set after the scene loads but before its first frame. That frame
        // resets progress, appends artifact 4 after the kept artifact 1, and sets the field to
        // null.
        AutoSaver.restart = true;
        Engine.Clear();
        Scene.Load();
        DontDestroy carried = Object.FindObjectOfType<DontDestroy>();
        carried.restartArtifact = Artifact(4);
        Engine.Frame(0);
        generator = Object.FindObjectOfType<ShaftGenerator>();
        Assert.Equal((1, 0f), (generator.shafts.Single().lvl, generator.currency.gold));
        Assert.Equal(new[] { Artifact(1), Artifact(4) }, Inventory.items.Select(i => i.artifact));
        Assert.Null(carried.restartArtifact);
    }

    [Fact]
    public void ResetProgressStartsAFreshGame()
    {
        ShaftGenerator generator = Start();
        DontDestroy carried = Object.FindObjectOfType<DontDestroy>();
        generator.currency.gold = 600_000;
        Click("add");
        // Quit saves first, so clear must delete an existing file. The kept object is replaced by
        // a new instance, and the game starts with one shaft and no gold.
        Engine.Quit();
        Click("clear");
        Engine.Frame(0);
        Assert.False(File.Exists(save));
        Assert.NotSame(carried, Object.FindObjectOfType<DontDestroy>());
        generator = Object.FindObjectOfType<ShaftGenerator>();
        Assert.Equal((1, 0f), (generator.shafts.Count, generator.currency.gold));
    }

    [Fact]
    public void DebugButtonAddsTheArtifact()
    {
        Start();
        Click("deb 2");
        Assert.Equal(Artifact(2), Inventory.items.Single().artifact);
    }

    [Fact]
    public void PricesAreShownShort()
    {
        ShaftGenerator generator = Start();
        // Values under 1,000 are shown as they are. Larger ones are divided by a power of 1,000
        // and given K, M, G, T, aa or ab. For 2e21 only the "ac" suffix is checked, and the
        // shaft's formatter must match the generator's for every value.
        float[] values = { 999, 1_500, 2.5e6f, 3e9f, 4e12f, 5e15f, 6e18f, 2e21f };
        string[] expected = { "999", "1.500K", "2.500M", "3.000G", "4.000T", "5.000aa", "6.000ab" };
        Assert.Equal(expected, values.Take(7).Select(generator.ChangeFloatToString));
        Assert.EndsWith("ac", generator.ChangeFloatToString(2e21f));
        Assert.Equal(values.Select(generator.ChangeFloatToString), values.Select(generator.shafts[0].ChangeFloatToString));
    }
}
