/// <summary>
/// Holds only a nested enum, minerType, whose single value is miner.
/// </summary>
public class ArtifactEffects
{
    public enum minerType { miner }
}
