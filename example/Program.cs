/*
 * Drives the game from the console. Main builds the scene and runs one zero-length frame so every
 * Start runs. For each typed line, Run turns the command into a guarded call on objects found in
 * the scene, or into a run of 0.1 s frames; one more frame then runs, and Screen prints text read
 * back from those objects. Run looks up the generator, saver, picker and artifact list again on
 * every command, so it reaches objects rebuilt by a scene load. Input ends at end of stream or at
 * quit, and Engine.Quit then sends OnApplicationQuit.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// does Unity's part: builds the scene, runs the frames, delivers the clicks typed on standard input, shows the screen
public static class Program
{
    const string Commands = "commands: wait S | add | upgrade F | x 1 | x 10 | x 50 | artifact F | pick K | deb K | clear | quit";

    public static void Main()
    {
        Scene.Load();
        // Awake has already run as each component was added. This first frame, with zero
        // deltaTime, calls each Start and then one Update.
        Engine.Frame(0);
        Console.WriteLine(Screen());
        string line;
        // The line is trimmed before the check, so " quit " also ends the loop.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (!Run(line))
                Console.WriteLine(Commands);
            Engine.Frame(0); //the next frame redraws the buttons
            Console.WriteLine("> " + line + "\n" + Screen());
        }
        Engine.Quit();
    }

    //one typed command; false when it is not one
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = -1;
        // Accepts one word, or two where the second parses as an invariant-culture float, so "wait
        // 0.5" reads the same under any locale. With one word, number stays -1, which fails every
        // guard below that needs a number.
        if (words.Length == 0 || words.Length > 2 || (words.Length == 2 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)))
            return false;
        // Truncates toward zero, so "upgrade 1.9" targets shaft 1.
        int k = (int)number;
        ShaftGenerator generator = Object.FindObjectOfType<ShaftGenerator>();
        AutoSaver saver = Object.FindObjectOfType<AutoSaver>();
        ArtifactPicker picker = Object.FindObjectOfType<ArtifactPicker>();
        Artifact[] artifacts = Object.FindObjectOfType<ArtifactList>().artifacts.ToArray();
        switch (words[0])
        {
            case "wait" when number >= 0:
                // Each frame is 0.1 s, so "wait 2.34" runs Math.Round(23.4) = 23 frames, and "wait
                // 0.04" runs none.
                for (int i = 0; i < Math.Round(number * 10); i++)
                    Engine.Frame(0.1f);
                return true;
            case "add" when words.Length == 1:
                Click(generator.addShaftButton.GetComponent<Button>(), generator.AddNewShaft);
                return true;
            case "upgrade" when k >= 0 && k < generator.shafts.Count:
                // The button is looked up upward from the cost text. In the built prefab, that
                // text sits under the Upgrade child that holds the button.
                Click(generator.shafts[k].txt_cost.GetComponentInParent<Button>(), generator.shafts[k].buyUpgrade);
                return true;
            case "x" when number == 1 || number == 10 || number == 50:
                // Sets the multiplier without going through a button, so nothing can block it. "x
                // 10.0" parses to 10 and passes the guard.
                generator.currency.ChangeMultiplyer(k);
                return true;
            case "artifact" when k >= 0 && k < generator.shafts.Count:
                // Called directly, with no button check.
                generator.shafts[k].PickArtifact();
                return true;
            // Allowed only while the picker panel is open. K indexes the inventory in the order
            // the panel lists it.
            case "pick" when picker.panel.activeSelf && k >= 0 && k < Object.FindObjectOfType<Inventory>().items.Count:
                picker.PickArtifact(k);
                return true;
            // K indexes the artifact list in the order Scene builds it, so "deb 0" is Golden Pick.
            case "deb" when k >= 0 && k < artifacts.Length:
                saver.Deb(artifacts[k]);
                return true;
            case "clear" when words.Length == 1:
                saver.ClearData();
                return true;
        }
        // An unknown word or a failed guard lands here, and Main then prints the command list.
        return false;
    }

    //a button that is hidden or not interactable takes no click
    static void Click(Button button, Action onClick)
    {
        if (button.gameObject.activeSelf && button.interactable)
            onClick();
    }

    /// <summary>
    /// Hidden is checked first, so a hidden button reads "hidden" whatever its interactable flag
    /// says.
    /// </summary>
    static string State(Button button) => !button.gameObject.activeSelf ? "hidden" : button.interactable ? "can buy" : "too dear";

    //the screen, read from the game's objects
    public static string Screen()
    {
        ShaftGenerator generator = Object.FindObjectOfType<ShaftGenerator>();
        // The ?. turns a price text that is missing, or on an inactive object, into an empty
        // string.
        string screen = "gold " + generator.ChangeFloatToString(generator.currency.gold) + "  x" + generator.currency.costMultiplyer
            + "\nadd shaft: " + generator.addShaftButton.GetComponentInChildren<Text>()?.text + " (" + State(generator.addShaftButton.GetComponent<Button>()) + ")";
        foreach (ShaftHandler shaft in generator.shafts)
        {
            // Names the first active room of the four, in this order. First throws
            // InvalidOperationException when none is active.
            string room = new[] { shaft.room.rockShaft, shaft.room.lavaShaft, shaft.room.evilShaft, shaft.room.crystalShaft }.First(r => r.activeSelf).name;
            // The (int) cast truncates, so a fillAmount of 0.999 shows 99%.
            screen += "\nfloor " + shaft.floor + " " + room + "  level " + shaft.txt_lvl.text + "  upgrade " + shaft.txt_cost.text
                + " (" + State(shaft.txt_cost.GetComponentInParent<Button>()) + ")  revenue " + shaft.txt_revenue.text
                + "  mining " + (int)(shaft.progressFill.fillAmount * 100) + "%  artifact " + (shaft.artifact != null ? shaft.artifact.name : "none");
        }
        SaveHero hero = Object.FindObjectOfType<SaveHero>();
        // FindObjectOfType finds only an active SaveHero, so the dungeon line appears only while
        // one is in the scene.
        if (hero != null)
            screen += "\ndungeon: save the hero for " + hero.GetComponentInChildren<Text>().text;
        screen += "\ninventory: " + string.Join(", ", Object.FindObjectOfType<Inventory>().items.Select(item => item.artifact.name));
        ArtifactPicker picker = Object.FindObjectOfType<ArtifactPicker>();
        if (picker.panel.activeSelf)
            screen += "\npicker (pick K):\n" + picker.panel.GetComponentInChildren<Text>().text;
        return screen;
    }
}
