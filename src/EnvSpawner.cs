/*
 * Builds the level from randomly chosen S or M chunk prefabs placed end to end at PlaceNextMarker,
 * and hands out random prop prefabs for SpawnAtLocation. Awake places AwakeSpawnAmount chunks at
 * the start. After that, KillChunk asks for one new chunk each time an old chunk leaves.
 */
using UnityEngine;

public class EnvSpawner : MonoBehaviour
{

    public GameObject[] ChunkS, ChunkM;


    /// <summary>
    /// Holds the size of the last chunk placed. It is null before the first spawn, so the first
    /// chunk sits at the marker's starting position.
    /// </summary>
    string lastChunkSize;

    public GameObject[] RoadsideStatics, YardStatics, SkyStatics;


    private void Awake()
    {

        for (int i = 0; i < States.i.AwakeSpawnAmount; i++)
        {
            Debug.Log("SPAWNED " + i + " CHUNKS!");
            SpawnChunk(RNG());
        }

    }

    public void SpawnChunk(string _size)
    {

        // The marker moves by the previous chunk's size, not the new one's, so each chunk starts
        // where the last one ended. For example, after an S, the marker moves by ChunkSSize.
        if (lastChunkSize == "S")
        {
            States.i.PlaceNextMarker.position += States.i.ChunkSSize;
        } else
        if (lastChunkSize == "M")
        {
            States.i.PlaceNextMarker.position += States.i.ChunkMSize;
        }



        // A size other than S or M places nothing but is still stored, so the next call does not
        // move the marker.
        if (_size == "S")
        {
            int SPicker = Random.Range(0, ChunkS.Length);
            GameObject temp = Instantiate(ChunkS[SPicker], States.i.SpawnOrigin);
            temp.transform.position = States.i.PlaceNextMarker.position;
        }
        else
          if (_size == "M")
        {
            int MPicker = Random.Range(0, ChunkM.Length);
            GameObject temp = Instantiate(ChunkM[MPicker], States.i.SpawnOrigin);
            temp.transform.position = States.i.PlaceNextMarker.position;
        }

        lastChunkSize = _size;

        States.i.ChunkSpawnedAmount += 1;

    }   

    public string RNG()
    {
        // Picks a float from 0 to 100. Results up to 50 give S, so S and M come up about equally.
        float result = Random.Range(0, 100f);

        if (result <= 50f)
            return "S";
        else
            return "M";

    }

    public GameObject GiveRoadside()
    {


        // Integer Random.Range excludes its upper bound, so every index of the array can be picked
        // with equal odds.
        int randomSelect = Random.Range(0, RoadsideStatics.Length);

        return RoadsideStatics[randomSelect];

        

    }


    public GameObject GiveYard()
    {


        int randomSelect = Random.Range(0, YardStatics.Length);

        return YardStatics[randomSelect];

        

    }

    public GameObject GiveSky()
    {


        int randomSelect = Random.Range(0, SkyStatics.Length);

        return SkyStatics[randomSelect];

    }

}
