/*
 * After other updates each frame, holds the object's Y rotation at lockRotate.y and keeps its X
 * and Z rotation.
 */
using UnityEngine;

public class CamLockRot : MonoBehaviour
{

    public Vector3 lockRotate;



    void LateUpdate()
    {
        Vector3 eulerRot = new Vector3(transform.eulerAngles.x, lockRotate.y, transform.eulerAngles.z);
        transform.eulerAngles = eulerRot;


    }

}
