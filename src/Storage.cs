using UnityEngine;

public class Storage : MonoBehaviour
{
    public int upgradeAmount;

    //counts the upgrades bought
    public void UpdateUpgradeAmount(int amount)
    {
        upgradeAmount += amount;
    }
}
