/*
 * A short splat effect. It picks one of three animation types, turns toward a point 200 units
 * below the projectile container, and destroys itself after one second.
 */
using UnityEngine;

public class ProjectileSplatSc : MonoBehaviour
{

    void Awake()
    {

        // The upper bound 4 is excluded, so Type is 1, 2 or 3.
        int Picker = Random.Range(1, 4);
        GetComponent<Animator>().SetInteger("Type", Picker);

        Vector3 direction = (States.i.ProjCont.transform.position + new Vector3(0f, -200f, 0f)) - transform.position;

        Vector3 normalRotate = Vector3.RotateTowards(transform.up, direction, 6.2f, 1f);

        transform.rotation = Quaternion.LookRotation(normalRotate);


        Destroy(gameObject, 1f);
    }


}
