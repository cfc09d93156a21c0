using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public Artifact restartArtifact; //added to the inventory when the game restarts

    //keeps this object when a scene loads
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
