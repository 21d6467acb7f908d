/*
 * Spawns one random prop of the kind named by SpawnType, as a child of this transform so it moves
 * with its parent. Any other SpawnType value spawns nothing.
 */
using UnityEngine;

public class SpawnAtLocation : MonoBehaviour
{
    public string SpawnType;

    void Awake()
    {
        if(SpawnType == "Roadside")
            Instantiate(States.i.EnvSpwnr.GiveRoadside(), transform);
        else
        if(SpawnType == "Yard")
            Instantiate(States.i.EnvSpwnr.GiveYard(), transform);
        else
        if (SpawnType == "Sky")
            Instantiate(States.i.EnvSpwnr.GiveSky(), transform);


    }

}
