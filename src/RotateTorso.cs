/*
 * Runs the aim-and-throw cycle in Play mode. Pressing Fire1 starts aiming, shows a random item and
 * starts the velocity meter. Mouse X then moves the animator's aimDir between 0 and 1. Releasing
 * Fire1 stores the meter reading in curLaunchVelocity and pauses the meter. Throw then either
 * launches the held item or, when the velocity is zero, splats the player. StopSplat ends the
 * Splat mode and returns to Play.
 */
using UnityEngine;

public class RotateTorso : MonoBehaviour
{

    void Update()
    {
        if (States.i.Mode == "Play")
        {
            if (States.i.isAiming)
            {



                // Aim direction is kept only in the animator parameter, so each frame it is read
                // back and changed by the mouse movement times mouseSense.
                float curAimDir = States.i.boyAnim.GetFloat("aimDir");

                // Mouse movement of 0.01 or less is ignored, so aimDir is not rewritten every
                // frame.
                if (Mathf.Abs(Input.GetAxis("Mouse X")) > 0.01f)
                {
                    float valueToSet = curAimDir + Input.GetAxis("Mouse X") * States.i.mouseSense;

                    // The value is clamped to the range 0 to 1. For example, 0.95 plus a change of
                    // 0.1 becomes 1.
                    if (valueToSet >= 1)
                    {
                        valueToSet = 1;
                    }
                    else
                    if (valueToSet <= 0)
                    {
                        valueToSet = 0;
                    }
                    States.i.boyAnim.SetFloat("aimDir", valueToSet);
                }

            }

            // isAiming guards both branches, so a press starts aiming only when not aiming, and a
            // release ends aiming only while aiming.
            if (!States.i.isAiming && Input.GetButtonDown("Fire1"))
            {
                States.i.boyAnim.SetBool("isAiming", true);
                States.i.velMr.TurnOn();
                States.i.ShowItem();
                States.i.isAiming = true;
            }

            if (States.i.isAiming && Input.GetButtonUp("Fire1"))
            {
                States.i.boyAnim.SetBool("isAiming", false);
                // The velocity is read before the meter pauses. A reading outside the meter's
                // valid band comes back as 0, which Throw treats as a failed throw.
                States.i.curLaunchVelocity = States.i.velMr.CalculateValue();
                States.i.velMr.PauseMeter();
                States.i.isAiming = false;


            }
        }
    }



    public void Throw()
    {
        // A curLaunchVelocity of exactly 0 means a failed release. The player is splatted, and
        // nothing is thrown.
        if (States.i.curLaunchVelocity == 0f)
        {
            States.i.Splat();
            States.i.velMr.TurnOff();
            States.i.HideItem();
        }
        else
        {


            States.i.velMr.TurnOff();

            States.i.HideItem();

            if (States.i.curItem == "egg")
            {
                // The projectile is placed under ProjCont, turned 90 degrees about Y from
                // LaunchPos, flipped in Y scale, and sent along LaunchPos's up axis at
                // curLaunchVelocity. The can and bottle branches repeat this with their own
                // prefabs.
                GameObject EggTemp = Instantiate(States.i.EggFly, States.i.ProjCont.transform);
                EggTemp.transform.rotation = States.i.LaunchPos.transform.rotation * Quaternion.Euler(new Vector3(0f, 90f, 0f));
                EggTemp.transform.position = States.i.LaunchPos.transform.position;
                EggTemp.transform.localScale = new Vector3(EggTemp.transform.localScale.x, -EggTemp.transform.localScale.y, EggTemp.transform.localScale.z);
                EggTemp.GetComponent<Rigidbody>().velocity = (States.i.LaunchPos.transform.up * States.i.curLaunchVelocity);
            }
            if (States.i.curItem == "can")
            {
                GameObject CanTemp = Instantiate(States.i.CanFly, States.i.ProjCont.transform);
                CanTemp.transform.rotation = States.i.LaunchPos.transform.rotation * Quaternion.Euler(new Vector3(0f, 90f, 0f));
                CanTemp.transform.position = States.i.LaunchPos.transform.position;
                CanTemp.transform.localScale = new Vector3(CanTemp.transform.localScale.x, -CanTemp.transform.localScale.y, CanTemp.transform.localScale.z);
                CanTemp.GetComponent<Rigidbody>().velocity = (States.i.LaunchPos.transform.up * States.i.curLaunchVelocity);
            }

            if (States.i.curItem == "bottle")
            {
                GameObject BottleTemp = Instantiate(States.i.BottleFly, States.i.ProjCont.transform);
                BottleTemp.transform.rotation = States.i.LaunchPos.transform.rotation * Quaternion.Euler(new Vector3(0f, 90f, 0f));
                BottleTemp.transform.position = States.i.LaunchPos.transform.position;
                BottleTemp.transform.localScale = new Vector3(BottleTemp.transform.localScale.x, -BottleTemp.transform.localScale.y, BottleTemp.transform.localScale.z);
                BottleTemp.GetComponent<Rigidbody>().velocity = (States.i.LaunchPos.transform.up * States.i.curLaunchVelocity);
            }
        }

        // After the reset to None, a nonzero velocity spawns nothing until ShowItem picks a new
        // item.
        States.i.curItem = "None";

    }

    /// <summary>
    /// Ends the Splat state set by States.Splat. It hides the damaged face and sets Play, so the
    /// Play-mode movement and input resume.
    /// </summary>
    public void StopSplat()
    {
        States.i.damagedFace.SetActive(false);
        States.i.Mode = "Play";
    }

}
