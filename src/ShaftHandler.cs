/*
 * Runs one mining shaft. It loads per-level cost, revenue and cycle time for its floor from a
 * ShaftsData table, runs a repeating timed cycle that fills a progress bar and pays gold into a
 * CurrencyHandler, and sells levels. setData is the entry point: it stores the table, loads the
 * current level, starts the payout coroutine, caches all fifty level costs and picks the room art;
 * buying and multi-level pricing depend on it having run. Attached artifact percentages change
 * price, payout and cycle length. The static CurrencyHandler.OnClicked event sets how many levels
 * one purchase buys. Table money values are scaled by 100000 and shown with short suffixes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShaftHandler : MonoBehaviour
{
    /// <summary>
    /// Labels rewritten whenever level, cost or revenue changes; txt_cost's parent Button is also
    /// toggled every frame by Update.
    /// </summary>
    public Text txt_revenue;
    public Text txt_lvl;
    public Text txt_cost;
    /// <summary>
    /// Shared gold holder: read for affordability, paid by Countdown, charged by buyUpgrade, and
    /// its storage is told how many levels were bought.
    /// </summary>
    public CurrencyHandler currency;
    /// <summary>
    /// Switches the visible room art, only from setData.
    /// </summary>
    public ShaftRoomSelector room;

    /// <summary>
    /// Per-floor tables of cost, revenue and time for levels 1 to 50; null until setData assigns
    /// it, and every lookup indexes it by floor.
    /// </summary>
    [SerializeField]
    ShaftsData data;

    /// <summary>
    /// Copied from the floor's entry in the cost table by UpdateCost and SetLevelCostsInArray.
    /// </summary>
    public int id;
    /// <summary>
    /// Current level; the table lookups cover 1 to 50, and buyUpgrade raises it by costMultiplyer
    /// without passing 50.
    /// </summary>
    public int lvl;
    /// <summary>
    /// Price of the next purchase before any artifact discount: one level's table cost times 100000
    /// when costMultiplyer is 1, otherwise the batch sum from ChangeMultiplyer.
    /// </summary>
    public float cost;
    /// <summary>
    /// Base gold per cycle, the table value times 100000, before artifact bonuses are added in
    /// Countdown.
    /// </summary>
    public float revenue;
    /// <summary>
    /// Index into all three data tables and key for the room switch in setData, which covers floors
    /// 0 to 12.
    /// </summary>
    public int floor;
    /// <summary>
    /// Read only by setData, where thresholds above 4, 5 and 7 change which room some floors get.
    /// </summary>
    public int maxDepth;
    /// <summary>
    /// Reset to 0 at the start of each cycle and raised every frame by Countdown.
    /// </summary>
    public Image progressFill;
    /// <summary>
    /// Seconds per cycle, taken from the time table without scaling; Countdown also divides by it
    /// to size each fill step.
    /// </summary>
    public float loadTime;
    /// <summary>
    /// Cache of this floor's 50 level costs, index i holding level i+1 times 100000; filled by
    /// SetLevelCostsInArray and summed by ChangeMultiplyer.
    /// </summary>
    float[] levelcosts;
    /// <summary>
    /// When true, Countdown counts each frame's time twice and doubles the fill step, so a cycle
    /// takes about half as long.
    /// </summary>
    public bool doupleLoadSpeed;
    /// <summary>
    /// Attached artifact or null; PickArtifact uses this to decide between detaching it and opening
    /// the picker.
    /// </summary>
    public Artifact artifact;
    public Image artifactImage;
    /// <summary>
    /// The artifact values are percentages: gold adds that percent of revenue to each payout, cost
    /// change is a discount off cost, level adds that percent per level to payouts, and speed
    /// shortens the cycle.
    /// </summary>
    public float artifactGoldMultiplier;
    public float artifactCostChange;
    public float artifactLevelMultiplier;
    public float artifactSpeedMultiplier;
    public ArtifactEffects.minerType minerType;

    /// <summary>
    /// Number of levels one purchase buys; set through ChangeMultiplyer, which the
    /// CurrencyHandler.OnClicked event calls.
    /// </summary>
    public int costMultiplyer = 1;

    // Start is called before the first frame update
    void Start()
    {
       

    }

    /// <summary>
    /// Each frame, enables the buy button only while gold covers the discounted price. Example:
    /// cost 50000 with artifactCostChange 20 needs at least 50000 * 80 / 100 = 40000 gold. With a
    /// multiplier above one, cost is the batch sum, so the whole batch must be affordable.
    /// </summary>
    void Update()
    {
        if(currency.gold < cost * ((100 - artifactCostChange)/ 100))
        {
            // The Button is looked up on or above the cost label every frame; the label must have
            // one, or the interactable access has no object to act on.
            txt_cost.GetComponentInParent<Button>().interactable = false;
        }
        else
        {
            txt_cost.GetComponentInParent<Button>().interactable = true;
        }
    }
  
    /// <summary>
    /// floor, lvl and maxDepth must already hold their values, since every step reads them. Order
    /// matters: UpdateCost needs data assigned first, and SetLevelCostsInArray must fill levelcosts
    /// before ChangeMultiplyer sums it for a multiplier above one. Each call starts one more
    /// Countdown coroutine alongside any already running.
    /// </summary>
    public void setData(ShaftsData sctObj)
    {
        data = sctObj;
        UpdateCost();
        txt_cost.text = ChangeFloatToString(cost);
        txt_lvl.text = lvl.ToString();
        txt_revenue.text = ChangeFloatToString(revenue);
        // The payout loop begins at once, using the loadTime and revenue just loaded.
        StartCoroutine(Countdown());
        SetLevelCostsInArray();
        // Reapplies the current multiplier so that cost and its label hold the batch price from
        // the start; with 1 it simply reruns UpdateCost.
        ChangeMultiplyer(costMultiplyer);
        // Room art depends on floor and, for floors 1 to 7, on maxDepth. Example: floor 3 gives
        // lava when maxDepth is 4 or less, crystal at exactly 5 and evil above 5. A floor outside
        // 0 to 12 matches no case, and ChoseRoom is not called at all.
        switch (floor)
        {
            case 0:
                this.room.ChoseRoom("rock");
                break;
            // Floor 1: evil while maxDepth is 4 or less, rock above.
            case 1:
                if (maxDepth > 4)
                {
                    this.room.ChoseRoom("rock");
                }
                else
                {
                    this.room.ChoseRoom("evil");
                }
                break;
            // Floor 2: crystal up to depth 4, evil at 5 to 7, rock above 7.
            case 2:
                if (maxDepth > 4)
                {
                    if (maxDepth > 7)
                    {
                        this.room.ChoseRoom("rock");
                    }
                    else
                    {
                        this.room.ChoseRoom("evil");
                    }
                }
                else
                {
                    this.room.ChoseRoom("crystal");
                }
                break;
            case 3:
                if (maxDepth > 4)
                {
                    if (maxDepth > 5)
                    {
                        this.room.ChoseRoom("evil");
                    }
                    else
                    {
                        this.room.ChoseRoom("crystal");
                    }
                }
                else
                {
                    this.room.ChoseRoom("lava");
                }
                break;
            // Floor 4: lava up to depth 5, crystal at 6 or 7, evil above 7.
            case 4:
                if (maxDepth > 4)
                {
                    if (maxDepth > 7)
                    {
                        this.room.ChoseRoom("evil");
                    }
                    else if (maxDepth > 5)
                    {
                        this.room.ChoseRoom("crystal");
                    }
                    else
                    {
                        this.room.ChoseRoom("lava");
                    }
                }
                else
                {
                    this.room.ChoseRoom("lava");
                }
                break;
            // Floor 5: lava up to depth 5, crystal above.
            case 5:
                if (maxDepth > 4)
                {
                    if (maxDepth > 7)
                    {
                        this.room.ChoseRoom("crystal");
                    }
                    else if (maxDepth > 5)
                    {
                        this.room.ChoseRoom("crystal");
                    }
                    else
                    {
                        this.room.ChoseRoom("lava");
                    }
                }
                else
                {
                    this.room.ChoseRoom("lava");
                }
                break;
            // Floor 6: lava up to depth 7, crystal above.
            case 6:
                if (maxDepth > 4)
                {
                    if (maxDepth > 7)
                    {
                        this.room.ChoseRoom("crystal");
                    }
                    else
                    {
                        this.room.ChoseRoom("lava");
                    }
                }
                else
                {
                    this.room.ChoseRoom("lava");
                }
                break;
            // Floor 7 gets lava at every depth, and floors 8 to 12 ignore maxDepth.
            case 7:
                if (maxDepth > 4)
                {
                    if (maxDepth > 7)
                    {
                        this.room.ChoseRoom("lava");
                    }
                    else
                    {
                        this.room.ChoseRoom("lava");
                    }
                }
                else
                {
                    this.room.ChoseRoom("lava");
                }
                break;
            case 8:
                this.room.ChoseRoom("lava");
                break;
            case 9:
                this.room.ChoseRoom("crystal");
                break;
            case 10:
                this.room.ChoseRoom("evil");
                break;
            case 11:
                this.room.ChoseRoom("lava");
                break;
            case 12:
                this.room.ChoseRoom("rock");
                break;
        }
    }

    /// <summary>
    /// Loads the current level's entries from this floor's cost, revenue and time tables. Cost and
    /// revenue are multiplied by 100000, and loadTime is used as stored; a table cost of 0.5
    /// becomes 50000 and shows as 50.000K. A lvl outside 1 to 50 matches no case and leaves cost,
    /// revenue, loadTime and the label as they were. The label shows cost before any artifact
    /// discount.
    /// </summary>
    public void UpdateCost()
    {
        switch (lvl)
        {
            case 1:
                // id is refreshed only in the cases for levels 1, 11, 21, 31 and 41; the other
                // levels leave it unchanged.
                id = data.cost[floor].id;
                cost = data.cost[floor].lvl1;
                // The same 100000 factor is applied in SetLevelCostsInArray, so a batch sum and a
                // single-level price use the same units.
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl1;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl1;
                break;
            case 2:
                cost = data.cost[floor].lvl2;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl2;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl2;
                break;
            case 3:
                cost = data.cost[floor].lvl3;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl3;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl3;
                break;
            case 4:
                cost = data.cost[floor].lvl4;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl4;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl4;
                break;
            case 5:
                cost = data.cost[floor].lvl5;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl5;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl5;
                break;
            case 6:
                cost = data.cost[floor].lvl6;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl6;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl6;
                break;
            case 7:
                cost = data.cost[floor].lvl7;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl7;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl7;
                break;
            case 8:
                cost = data.cost[floor].lvl8;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl8;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl8;
                break;
            case 9:
                cost = data.cost[floor].lvl9;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl9;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl9;
                break;
            case 10:
                cost = data.cost[floor].lvl10;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl10;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl10;
                break;
            case 11:
                id = data.cost[floor].id;
                cost = data.cost[floor].lvl11;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl11;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl11;
                break;
            case 12:
                cost = data.cost[floor].lvl12;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl12;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl12;
                break;
            case 13:
                cost = data.cost[floor].lvl13;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl13;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl13;
                break;
            case 14:
                cost = data.cost[floor].lvl14;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl14;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl14;
                break;
            case 15:
                cost = data.cost[floor].lvl15;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl15;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl15;
                break;
            case 16:
                cost = data.cost[floor].lvl16;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl16;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl16;
                break;
            case 17:
                cost = data.cost[floor].lvl17;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl17;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl17;
                break;
            case 18:
                cost = data.cost[floor].lvl18;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl18;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl18;
                break;
            case 19:
                cost = data.cost[floor].lvl19;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl19;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl19;
                break;
            case 20:
                cost = data.cost[floor].lvl20;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl20;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl20;
                break;
            case 21:
                id = data.cost[floor].id;
                cost = data.cost[floor].lvl21;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl21;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl21;
                break;
            case 22:
                cost = data.cost[floor].lvl22;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl22;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl22;
                break;
            case 23:
                cost = data.cost[floor].lvl23;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl23;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl23;
                break;
            case 24:
                cost = data.cost[floor].lvl24;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl24;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl24;
                break;
            case 25:
                cost = data.cost[floor].lvl25;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl25;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl25;
                break;
            case 26:
                cost = data.cost[floor].lvl26;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl26;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl26;
                break;
            case 27:
                cost = data.cost[floor].lvl27;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl27;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl27;
                break;
            case 28:
                cost = data.cost[floor].lvl28;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl28;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl28;
                break;
            case 29:
                cost = data.cost[floor].lvl29;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl29;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl29;
                break;
            case 30:
                cost = data.cost[floor].lvl30;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl30;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl30;
                break;
            case 31:
                id = data.cost[floor].id;
                cost = data.cost[floor].lvl31;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl31;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl31;
                break;
            case 32:
                cost = data.cost[floor].lvl32;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl32;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl32;
                break;
            case 33:
                cost = data.cost[floor].lvl33;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl33;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl33;
                break;
            case 34:
                cost = data.cost[floor].lvl34;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl34;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl34;
                break;
            case 35:
                cost = data.cost[floor].lvl35;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl35;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl35;
                break;
            case 36:
                cost = data.cost[floor].lvl36;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl36;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl36;
                break;
            case 37:
                cost = data.cost[floor].lvl37;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl37;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl37;
                break;
            case 38:
                cost = data.cost[floor].lvl38;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl38;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl38;
                break;
            case 39:
                cost = data.cost[floor].lvl39;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl39;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl39;
                break;
            case 40:
                cost = data.cost[floor].lvl40;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl40;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl40;
                break;
            case 41:
                id = data.cost[floor].id;
                cost = data.cost[floor].lvl41;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl41;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl41;
                break;
            case 42:
                cost = data.cost[floor].lvl42;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl42;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl42;
                break;
            case 43:
                cost = data.cost[floor].lvl43;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl43;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl43;
                break;
            case 44:
                cost = data.cost[floor].lvl44;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl44;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl44;
                break;
            case 45:
                cost = data.cost[floor].lvl45;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl45;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl45;
                break;
            case 46:
                cost = data.cost[floor].lvl46;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl46;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl46;
                break;
            case 47:
                cost = data.cost[floor].lvl47;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl47;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl47;
                break;
            case 48:
                cost = data.cost[floor].lvl48;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl48;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl48;
                break;
            case 49:
                cost = data.cost[floor].lvl49;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue = data.revenue[floor].lvl49;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl49;
                break;
            case 50:
                cost = data.cost[floor].lvl50;
                cost = cost * 100000;
                txt_cost.text = ChangeFloatToString(cost);
                revenue =  data.revenue[floor].lvl50;
                revenue = revenue * 100000;
                loadTime = data.time[floor].lvl50;
                break;
        }
    }

    /// <summary>
    /// One production cycle. The bar restarts at 0, and frame time is summed until it passes
    /// loadTime shortened by artifactSpeedMultiplier percent; then gold is paid and the next cycle
    /// starts. Example: loadTime 10 with speed 20 ends the cycle just after 8 seconds. The
    /// condition rereads loadTime every frame, so an upgrade changes the length of the cycle
    /// already running.
    /// </summary>
    IEnumerator Countdown() {
        progressFill.fillAmount = 0;
        float totalTime = 0;
        while (totalTime <= loadTime - (loadTime * artifactSpeedMultiplier / 100))
        {
            totalTime += Time.deltaTime;
            if(doupleLoadSpeed == true)
            {
                totalTime += Time.deltaTime;
                // Double speed adds the frame time a second time and doubles the fill step, so the
                // bar and the cycle both run twice as fast.
                progressFill.fillAmount += (1 / loadTime) * Time.deltaTime *2;
            }
            else
            {
                // The fill step is sized against the full loadTime, not the shortened one, so with
                // speed 20 the bar reaches about 0.8 when the cycle ends.
                progressFill.fillAmount += (1 / loadTime) * Time.deltaTime ;
            }
            // Waits one frame; Time.deltaTime is the seconds since the previous frame.
            yield return null;
        }
        // Payout is base revenue, plus the gold bonus percent, plus the level bonus percent times
        // lvl. Example: revenue 100000, gold 10, level 1 and lvl 5 pay 100000 + 10000 + 5000 =
        // 115000. Every value is read at payout time, so an upgrade or an artifact change made
        // during the cycle counts.
        currency.ChangeGold(revenue + (revenue * artifactGoldMultiplier / 100) + ((revenue * artifactLevelMultiplier * lvl) /100));
        // The next cycle runs as a new coroutine, so the loop keeps going until Unity stops
        // coroutines, for example when the GameObject is deactivated or destroyed.
        StartCoroutine(Countdown());
    }

    /// <summary>
    /// Buys costMultiplyer levels at once for the discounted cost. Example: cost 50000 with
    /// artifactCostChange 20 gives (5000000 - 1000000) / 100 = 40000. Nothing happens when gold
    /// falls short or when the new level would pass 50: at lvl 48 with a multiplier of 5, the
    /// purchase is refused outright and is not cut to 2 levels.
    /// </summary>
    public void buyUpgrade() 
    {
        float cost2 = (cost*100) - (cost * artifactCostChange);
        cost2 = cost2 / 100;
        // A discount above 100 percent would make the price negative; the affordability check uses
        // 0 in that case.
        if (cost2 < 0)
        {
            cost2 = 0;
        }
        if (currency.gold >= cost2 )
        {
            if (lvl + costMultiplyer <= 50)
            {
                // Gold is charged before lvl changes, while cost still holds this purchase's batch
                // price.
                currency.ChangeGold(-((cost * 100) - (cost * artifactCostChange)) / 100);
                lvl= lvl + costMultiplyer;
                // Reports the number of levels just bought to the currency's storage.
                currency.storage.UpdateUpgradeAmount(costMultiplyer);
                // Loads the new level's values; this replaces cost with a single-level price until
                // ChangeMultiplyer runs below.
                UpdateCost();
                cost2 = (cost * 100) - (cost * artifactCostChange);
                cost2 = cost2 / 100;
                txt_cost.text = ChangeFloatToString(cost2);
                txt_lvl.text = lvl.ToString();
                // The revenue label adds the gold artifact percent but not the per-level bonus
                // that Countdown also pays. Example: revenue 200000 with a gold bonus of 10 shows
                // 220.000K.
                if (artifactGoldMultiplier > 0)
                {
                    txt_revenue.text = ChangeFloatToString(revenue + (revenue *artifactGoldMultiplier) / 100);
                }
                else
                {
                    txt_revenue.text = ChangeFloatToString(revenue);
                }
                // Reprices the next purchase at the same multiplier, starting from the new lvl.
                ChangeMultiplyer(costMultiplyer);
            }
         } 

    }
    /// <summary>
    /// Caches this floor's cost for every level, so ChangeMultiplyer can sum a run of levels by
    /// array index instead of the field switch. Needs data and floor set. A new array is built on
    /// each call, and the level 31 case sets id to the floor's id.
    /// </summary>
    void SetLevelCostsInArray()
    {
        // Fixed at 50 entries, matching the fifty level fields and the level cap in buyUpgrade.
        levelcosts = new float[50];
        for (int i = 0; i < 50; i++)
        {
            switch (i+1)
            {
                case 1:
                    levelcosts[i] = data.cost[floor].lvl1;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 2:
                    levelcosts[i] = data.cost[floor].lvl2;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 3:
                    levelcosts[i] = data.cost[floor].lvl3;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 4:
                    levelcosts[i] = data.cost[floor].lvl4;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 5:
                    levelcosts[i] = data.cost[floor].lvl5;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 6:
                    levelcosts[i] = data.cost[floor].lvl6;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 7:
                    levelcosts[i] = data.cost[floor].lvl7;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 8:
                    levelcosts[i] = data.cost[floor].lvl8;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 9:
                    levelcosts[i] = data.cost[floor].lvl9;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 10:
                    levelcosts[i] = data.cost[floor].lvl10;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 11:
                    levelcosts[i] = data.cost[floor].lvl11;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 12:
                    levelcosts[i] = data.cost[floor].lvl12;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 13:
                    levelcosts[i] = data.cost[floor].lvl13;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 14:
                    levelcosts[i] = data.cost[floor].lvl14;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 15:
                    levelcosts[i] = data.cost[floor].lvl15;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 16:
                    levelcosts[i] = data.cost[floor].lvl16;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 17:
                    levelcosts[i] = data.cost[floor].lvl17;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 18:
                    levelcosts[i] = data.cost[floor].lvl18;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 19:
                    levelcosts[i] = data.cost[floor].lvl19;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 20:
                    levelcosts[i] = data.cost[floor].lvl20;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 21:
                    levelcosts[i] = data.cost[floor].lvl21;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 22:
                    levelcosts[i] = data.cost[floor].lvl22;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 23:
                    levelcosts[i] = data.cost[floor].lvl23;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 24:
                    levelcosts[i] = data.cost[floor].lvl24;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 25:
                    levelcosts[i] = data.cost[floor].lvl25;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 26:
                    levelcosts[i] = data.cost[floor].lvl26;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 27:
                    levelcosts[i] = data.cost[floor].lvl27;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 28:
                    levelcosts[i] = data.cost[floor].lvl28;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 29:
                    levelcosts[i] = data.cost[floor].lvl29;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 30:
                    levelcosts[i] = data.cost[floor].lvl30;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 31:
                    levelcosts[i] = data.cost[floor].lvl31;
                    id = data.cost[floor].id;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 32:
                    levelcosts[i] = data.cost[floor].lvl32;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 33:
                    levelcosts[i] = data.cost[floor].lvl33;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 34:
                    levelcosts[i] = data.cost[floor].lvl34;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 35:
                    levelcosts[i] = data.cost[floor].lvl35;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 36:
                    levelcosts[i] = data.cost[floor].lvl36;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 37:
                    levelcosts[i] = data.cost[floor].lvl37;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 38:
                    levelcosts[i] = data.cost[floor].lvl38;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 39:
                    levelcosts[i] = data.cost[floor].lvl39;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 40:
                    levelcosts[i] = data.cost[floor].lvl40;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 41:
                    levelcosts[i] = data.cost[floor].lvl41;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 42:
                    levelcosts[i] = data.cost[floor].lvl42;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 43:
                    levelcosts[i] = data.cost[floor].lvl43;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 44:
                    levelcosts[i] = data.cost[floor].lvl44;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 45:
                    levelcosts[i] = data.cost[floor].lvl45;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 46:
                    levelcosts[i] = data.cost[floor].lvl46;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 47:
                    levelcosts[i] = data.cost[floor].lvl47;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 48:
                    levelcosts[i] = data.cost[floor].lvl48;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 49:
                    levelcosts[i] = data.cost[floor].lvl49;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
                case 50:
                    levelcosts[i] = data.cost[floor].lvl50;
                    levelcosts[i] = levelcosts[i] * 100000;
                    break;
            }
        }
     }
    /// <summary>
    /// Sets how many levels one purchase buys and prices them. With 1 it reloads the single-level
    /// price through UpdateCost. Otherwise it sums levelcosts from the current level on: lvl 3 with
    /// 10 adds indices 2 to 11, that is levels 3 to 12. The Length bound stops at level 50, so lvl
    /// 45 with 10 sums only levels 45 to 50. A multiplier of 0 or less sums nothing and sets cost
    /// to 0. levelcosts must already be filled.
    /// </summary>
    public void ChangeMultiplyer(int multiplyer)
    {
        if (multiplyer == 1)
        {
            costMultiplyer = multiplyer;
            UpdateCost();
        }
        else
        {
            costMultiplyer = multiplyer;
            float generalCost =0;
            int end=multiplyer + lvl - 1;
            // Index lvl - 1 holds the current level's price, the same value UpdateCost loads into
            // cost.
            for (int i = lvl - 1; i < end && i < levelcosts.Length; i++)
            {
                generalCost += levelcosts[i];
            }
            cost = generalCost;
            // The label shows the summed price before any artifact discount.
            txt_cost.text = ChangeFloatToString(cost);
        }
       }

    /// <summary>
    /// Formats a number for display. Values up to 1000 are shown whole; larger values are divided
    /// by the largest matching power of 1000 and shown with three decimals and a suffix such as K,
    /// M, G, T, aa or ab. Example: 1500 gives 1.500K and 2500000 gives 2.500M. The thresholds are
    /// strict, so exactly 1000000 gives 1000.000K. The current culture's number format is used.
    /// </summary>
    public string ChangeFloatToString(float value)
    {
        float nr= 0;
        // Default for values of 1000 or less, rounded to no decimals, so 999.6 shows as 1000.
        string str = value.ToString("F0");
        // Each deeper test overwrites str, so the largest threshold passed decides the suffix.
        if (value > 1000)
        {
            nr = value / 1000;
            str = nr.ToString("F3") + "K";
            if (value > 1000000)
            {
                nr = value / 1000000;
                str = nr.ToString("F3") + "M";
                if (value > 1000000000)
                {
                    nr = value / 1000000000;
                    str = nr.ToString("F3") + "G";
                    if (value > 1e12f)
                    {
                        nr = value / 1e12f;
                        str = nr.ToString("F3") + "T";
                        if (value > 1e15f)
                        {
                            nr = value / 1e15f;
                            str = nr.ToString("F3") + "aa";
                            if (value > 1e18f)
                            {
                                nr = value / 1e18f;
                                str = nr.ToString("F3") + "ab";
                                value = value / 1000;
                                if (value > 1e18f)
                                {
                                    nr = value / 1e18f * (value * 1000);
                                    str = nr.ToString("F3") + "ac";
                                }
                            }
                        }

                    }

                }
            }
        }
        
        return str;
    }
    /// <summary>
    /// Subscribes to the static CurrencyHandler.OnClicked event so every enabled shaft takes the
    /// same multiplier; OnDisable removes the handler so disabled or destroyed shafts are no longer
    /// called. A value above one assumes setData has already filled levelcosts.
    /// </summary>
    private void OnEnable()
    {
        CurrencyHandler.OnClicked += ChangeMultiplyer;
    }
    private void OnDisable()
    {
        CurrencyHandler.OnClicked -= ChangeMultiplyer;
    }
    /// <summary>
    /// Works as a toggle. With an artifact attached, it detaches it, returns it to the scene's
    /// Inventory and hides its icon. With none, it hands this shaft to the scene's ArtifactPicker
    /// and tells it to load the inventory. FindObjectOfType returns null when no active object of
    /// that type exists, so each branch needs its object in the scene.
    /// </summary>
    public void PickArtifact()
    {
        if(artifact != null)
        {
            // Remove is called while artifact still refers to the artifact, before the field is
            // cleared below.
            artifact.Remove(this);
            Inventory inventory = FindObjectOfType<Inventory>();
            inventory.AddArtifact(artifact);
            artifact = null;
            artifactImage.gameObject.SetActive(false);
        }
        else
        {
            ArtifactPicker picker = FindObjectOfType<ArtifactPicker>();
            picker.currentShaft = this;
            picker.LoadInventory();
        }
    }
    }
