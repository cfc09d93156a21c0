/*
 * Holds an artifact's sprite and percentage effects. Set adds them to a shaft's totals and Remove
 * subtracts them, so a Set followed by a Remove of the same artifact restores the numbers.
 */
using UnityEngine;

public class Artifact : ScriptableObject
{
    public Sprite artifact;

    //effects in percent
    public float goldMultiplier;
    public float costChange;
    public float levelMultiplier;
    public float speedMultiplier;
    public bool doupleLoadSpeed;

    //puts the effects on the shaft
    public void Set(ShaftHandler shaft)
    {
        // A shaft at 30 goes to 80 with Golden Pick's 50, and Remove takes it back to 30.
        shaft.artifactGoldMultiplier += goldMultiplier;
        shaft.artifactCostChange += costChange;
        shaft.artifactLevelMultiplier += levelMultiplier;
        shaft.artifactSpeedMultiplier += speedMultiplier;
        shaft.doupleLoadSpeed = shaft.doupleLoadSpeed || doupleLoadSpeed;
    }

    //takes the effects off the shaft
    public void Remove(ShaftHandler shaft)
    {
        shaft.artifactGoldMultiplier -= goldMultiplier;
        shaft.artifactCostChange -= costChange;
        shaft.artifactLevelMultiplier -= levelMultiplier;
        shaft.artifactSpeedMultiplier -= speedMultiplier;
        // Cleared when this artifact has the flag, otherwise unchanged.
        shaft.doupleLoadSpeed = shaft.doupleLoadSpeed && !doupleLoadSpeed;
    }
}
