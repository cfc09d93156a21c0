using UnityEngine;
using UnityEngine.UI;

public class SaveHero : MonoBehaviour
{
    public CurrencyHandler currency;
    public int floor;
    public float cost;

    //the price to save the hero grows with the floor of the dungeon
    public void SetCost()
    {
        cost = 50_000 * System.MathF.Pow(10, floor);
        GetComponentInChildren<Text>().text = FindObjectOfType<ShaftGenerator>().ChangeFloatToString(cost);
    }
}
