using UnityEngine;

public class CurrencyHandler : MonoBehaviour
{
    public float gold;
    public int costMultiplyer = 1;
    public Storage storage;

    public delegate void ClickAction(int multiplyer);
    public static event ClickAction OnClicked;

    //adds gold. prices are paid with a negative amount. gold never goes below zero
    public void ChangeGold(float amount)
    {
        gold += amount;
        if (gold < 0)
        {
            gold = 0;
        }
    }

    //the x1 x10 x50 buttons. tells every shaft how many levels to price
    public void ChangeMultiplyer(int multiplyer)
    {
        costMultiplyer = multiplyer;
        if (OnClicked != null)
        {
            OnClicked(multiplyer);
        }
    }
}
