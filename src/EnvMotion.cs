/*
 * In Play mode, each physics step moves the object along the shared scroll direction at curSpeed
 * and moves it sideways with horizontal input.
 */
using UnityEngine;

public class EnvMotion : MonoBehaviour
{

    public bool isProjSpawner = false;

    private void FixedUpdate()
    {
        if (States.i.Mode == "Play")
        {
            // A projectile spawner skips the forward scroll but still follows the sideways input.
            if (isProjSpawner == false)
                transform.Translate(States.i.ScrollDirection * States.i.curSpeed);



            if (Input.GetAxis("Horizontal") != 0)
            {



                // Beyond x 7.58, negative input is ignored. Beyond x -7.58, positive input is
                // ignored. The extra 0.43 keeps sideways movement above zero even when curSpeed is
                // 0.
                if ((transform.position.x > 7.58f) && (Input.GetAxis("Horizontal") < 0))
                {

                }
                else
                if ((transform.position.x < -7.58f) && (Input.GetAxis("Horizontal") > 0))
                {

                }
                else
                    transform.Translate(States.i.SideDirection * States.i.movementSideSpeed * (States.i.curSpeed + 0.43f) * Input.GetAxis("Horizontal"));
            }
        }
    }
}
