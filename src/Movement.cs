using UnityEngine;

/// <summary>
/// The tests expect floor to be 8 once all eight shafts are built.
/// </summary>
public class Movement : MonoBehaviour
{
    public int floor; //the lowest floor the camera knows of
}
