/*
 * The power meter for throws. While active, slideValue moves back and forth between 0 and 1 at a
 * random speed set by TurnOn. CalculateValue turns the value at release into a launch velocity.
 */
using UnityEngine;
using UnityEngine.UI;

public class Velocitymtr : MonoBehaviour
{
    public Slider slideArm;
    public float slideValue;
    public bool isActive = true;


    public bool adding = true;
    public float speedMult = 1f;
    public GameObject VelocityUI;


    private void FixedUpdate()
    {
        if (isActive)
        {
            if (adding)
            {
                slideValue += 1f * speedMult * Time.deltaTime;

            }
            else
               if (!adding)
            {

                slideValue += (-1f * speedMult) * Time.deltaTime;
            }

            slideArm.value = slideValue;


            // The direction turns only after the value reaches a bound, so it can go slightly past
            // 0 or 1 for one step.
            if (slideValue >= 1f && adding == true)
            {
                adding = false;
            }
            else
               if (slideValue <= 0f && adding == false)
            {
                adding = true;
            }
        }



    }

    public float CalculateValue()
    {

        // Outside the band from 0.042 to 0.593, the throw fails with 0. Inside the band, a lower
        // value gives more speed: 0.1 gives about 14.54, and 0.5 gives about 4.36.
        if(slideValue >= 0.593f || slideValue <= 0.042f)
        {
            return 0f;
        }

        return -25.455f * slideValue + 17.090f;



    }

    public void PauseMeter()
    {
        isActive = false;
    }

    public void TurnOn()
    {
        // The meter starts at 0.6, just above the band, and rises, so it goes up to 1 and turns
        // back before it reaches the valid range.
        slideValue = 0.6f;
        adding = true;
        isActive = true;

        VelocityUI.SetActive(true);
        speedMult = Random.Range(0.7f, 1.3f);
    }
    public void TurnOff()
    {
        slideValue = 0.6f;
        isActive = false;
        VelocityUI.SetActive(false);
    }

}
