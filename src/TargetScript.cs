/*
 * Die raises the player's speed and swag through States and fires the animator's Die trigger.
 */
using UnityEngine;

public class TargetScript : MonoBehaviour
{

    Animator thisAnim;

    private void Awake()
    {
        thisAnim = GetComponent<Animator>();
    }

    public void Die()
    {
        States.i.IncSpeed();
        thisAnim.SetTrigger("Die");

    }


}
