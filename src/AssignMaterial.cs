/*
 * Gives this object's renderer a random material of the kind named by MatType, using the shared
 * MaterialAssigner, and can turn the object around at random for variety.
 */
using UnityEngine;

public class AssignMaterial : MonoBehaviour
{

    public string MatType;

    public Renderer Rnd;

    public bool rotate180 = false;

    private void Awake()
    {
        Rnd = GetComponent<Renderer>();

        // MatType must match exactly, including case. Any other value leaves the renderer's
        // material as it was.
        if (MatType == "Road")
            States.i.MatAs.AssignRoad(Rnd);
        else
        if (MatType == "Wall")
            States.i.MatAs.AssignWall(Rnd);
        else
        if (MatType == "Roof")
            States.i.MatAs.AssignRoof(Rnd);
        else
        if (MatType == "Accent")
            States.i.MatAs.AssignAccent(Rnd);
        else
        if (MatType == "Path")
            States.i.MatAs.AssignPath(Rnd);

        if (rotate180)
        {
            // Integer Random.Range excludes its upper bound, so this gives 0 or 1, which is a half
            // chance of turning.
            if (Random.Range(0, 2) == 1)
                transform.Rotate(0f, 180f, 0f);
        }

    }
}
