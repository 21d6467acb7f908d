/*
 * A thrown item. On any collision it tells a Target-tagged object to die, leaves a splat at its
 * own position and destroys itself. While it falls, it is pulled down harder.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{

    public GameObject SplatObj;

    Rigidbody rb;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Target"))
        {
            collision.gameObject.GetComponent<TargetScript>().Die();
            Debug.Log("Hit an " + collision.gameObject.name);
        }
        Debug.Log("Collided!");


        GameObject temp = Instantiate(SplatObj, States.i.SpawnOrigin);
        temp.transform.position = gameObject.transform.position;
        Destroy(gameObject);
       
    }


    private void FixedUpdate()
    {

        // Only while the item is falling, this adds 1.5 times gravity per second on top of the
        // Rigidbody's own movement, so the item falls faster than it rose.
        if (rb.velocity.y < 0)
        {
            rb.velocity += Vector3.up * Physics.gravity.y * 1.5f * Time.deltaTime;
        }
    }



}
