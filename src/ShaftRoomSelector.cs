/*
 * Keeps at most one of four assigned room GameObjects active, picked by a lower-case string key.
 */
using UnityEngine;

public class ShaftRoomSelector : MonoBehaviour
{
    
    /// <summary>
    /// All four must be assigned, because ChoseRoom deactivates each one on every call.
    /// </summary>
    public GameObject rockShaft;
    public GameObject lavaShaft;
    public GameObject evilShaft;
    public GameObject crystalShaft;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Deactivates every room first, then activates the match. Keys are case-sensitive, so "Rock"
    /// or any unknown key leaves all four hidden.
    /// </summary>
    public void ChoseRoom(string room)
    {
        rockShaft.SetActive(false);
        lavaShaft.SetActive(false);
        evilShaft.SetActive(false);
        crystalShaft.SetActive(false);
        switch (room)
        {
            case "rock":
                this.rockShaft.SetActive(true);
                break;
            case "lava":
                this.lavaShaft.SetActive(true);
                break;
            case "evil":
                this.evilShaft.SetActive(true);
                break;
            case "crystal":
                this.crystalShaft.SetActive(true);
                break;
        }
    }
}
