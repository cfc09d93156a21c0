using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShaftGenerator : MonoBehaviour
{
    public List<ShaftHandler> shafts;
    public int maxDepth = 9;

    public GameObject shaft;
    public GameObject dungeon;

    private GameObject newShaft;

    public CurrencyHandler currency;
    public GameObject camera;
    public GameObject addShaftButton;

    [SerializeField]
    private ShaftsData data; //scriptable object

    /// <summary>
    /// Starting at 1 makes Start build the first mine and move to 2.
    /// </summary>
    public int mineDepth = 0; //sets the stage of the game

    private void Start()
    {
        if (mineDepth == 1)
        {
            //first mine stage is set up
            AddMineShaft();
            mineDepth++;
        }
    }

    private void Update()
    {
        //checks if there are more ores to mine and if the player can afford the next room based on its data
        if (mineDepth < 8)
        {
            // The next floor costs its lvl1 times 100,000, so with lvl1 = 2 the button needs
            // 200,000 gold. From mineDepth 8 on, the button is left as is.
            if (currency.gold < data.cost[mineDepth -1].lvl1 * 100_000)
            {
                addShaftButton.GetComponent<Button>().interactable = false;
                return;
            }
            addShaftButton.GetComponent<Button>().interactable = true;
        }
    }

    //adds a new shaft. ether mine or hero
    public void AddNewShaft()
    {
        // Charged with the index before mineDepth grows, the same entry AddMineShaft showed on the
        // button.
        currency.ChangeGold(-data.cost[mineDepth - 1].lvl1 * 100_000);
        camera.GetComponent<Movement>().floor++; // tells the camera where the floor is

        // Once mineDepth reaches maxDepth, the next floor is the dungeon and the add button is
        // hidden.
        if (mineDepth >= maxDepth)
            AddHeroShaft();
        else
            AddMineShaft();

        mineDepth++;
    }

    //add a mine
    public void AddMineShaft()
    {
        // Floors sit 2.5 units apart: at mineDepth 2 the shaft goes to y = 0 and the button to y =
        // -3.5.
        addShaftButton.transform.position = new Vector3(0, -((mineDepth +1) * 2.5f) + 4, -2.6f);
        addShaftButton.GetComponentInChildren<Text>().text = ChangeFloatToString(data.cost[mineDepth ].lvl1 * 100_000);
        newShaft = Instantiate(shaft, new Vector3(0, -(mineDepth* 2.5f) + 5, 0), new Quaternion(0, -180, 0,0));
        ShaftHandler newShaftHandler = newShaft.GetComponent<ShaftHandler>();
        newShaftHandler.currency = currency;

        newShaftHandler.costMultiplyer = currency.costMultiplyer;

        //sets the floor where this shaft is
        newShaftHandler.floor = mineDepth-1;
        newShaftHandler.maxDepth = maxDepth;
        newShaftHandler.setData(data);

        //adds it to the list of shafts
        shafts.Add(newShaftHandler);
    }

    //adds the last shaft. pretty much the dungeon
    public void AddHeroShaft()
    {
        addShaftButton.SetActive(false);//turn off add button
        // With mineDepth 9 the dungeon lands at y = -(10 * 2.5 - 7) = -18.
        newShaft = Instantiate(dungeon, new Vector3(0, -((mineDepth +1) * 2.5f -7 ), 0), new Quaternion(0, -180, 0, 0)); //instantiate it
        SaveHero newShaftHandler = newShaft.GetComponent<SaveHero>();
        // sets some values to the new object
        newShaftHandler.currency = currency;
        newShaftHandler.floor = mineDepth;
        newShaftHandler.SetCost(); 
    }


    // changes a float num to a string
    public string ChangeFloatToString(float value)
    {
        float newValue = 0;

        // Values up to 1000 show with no decimals; larger ones get three decimals and a suffix, so
        // 1,500,000 becomes "1.500M".
        string endValue = value.ToString("F0");

        //if its big. replace it with letters
        if (value > 1000)
        {
            newValue = value / 1000;
            endValue = newValue.ToString("F3") + "K";

            if (value > 1_000_000)
            {
                newValue = value / 1_000_000;
                endValue = newValue.ToString("F3") + "M";

                if (value > 1_000_000_000)
                {
                    newValue = value / 1_000_000_000;
                    endValue = newValue.ToString("F3") + "G";

                    if (value > 1_000_000_000_000)
                    {
                        newValue = value / 1_000_000_000_000;
                        endValue = newValue.ToString("F3") + "T";

                        if (value > 1_000_000_000_000_000)
                        {
                            newValue = value / 1_000_000_000_000_000;
                            endValue = newValue.ToString("F3") + "aa";

                            if (value > 1_000_000_000_000_000_000)
                            {
                                newValue = value / 1_000_000_000_000_000_000;
                                endValue = newValue.ToString("F3") + "ab";

                                value /= 1000;
                                if (value > 1_000_000_000_000_000_000)
                                {
                                    endValue = (value / 1_000_000_000_000_000_000 * (value * 1000)).ToString("F3") + "ac";
                                }
                            }
                        }
                    }
                }
            }
        }
        return endValue;
    }
}
