/*
 * Copies States.i.swag onto a slider and shows at most 1. It updates only when the value has
 * changed since the last copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Swagmtry : MonoBehaviour
{
    public Slider slideArm;
    public float slideValue;
    float curSwag;

    private void LateUpdate()
    {
        if (curSwag != States.i.swag)
        {
            if(States.i.swag <= 1f)
            slideArm.value = States.i.swag;
            else
            {
                slideArm.value = 1f;
            }
            curSwag = States.i.swag;
        }
    }
}
