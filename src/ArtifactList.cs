using System.Collections.Generic;
using UnityEngine;

public class ArtifactList : MonoBehaviour
{
    public List<Artifact> artifacts; //every artifact of the game. saves keep their index
}
