/*
 * When this chunk enters a ChunkKiller trigger, it asks the spawner for one new chunk and destroys
 * itself 0.1 seconds later.
 */
using UnityEngine;

public class KillChunk : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("ChunkKiller"))
        {
            States.i.EnvSpwnr.SpawnChunk(States.i.EnvSpwnr.RNG());
            Destroy(gameObject, 0.1f);
        }
    }
}
