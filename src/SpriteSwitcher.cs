/*
 * Replaces the material of the assigned renderer with DeathMat when SwitchToKillMat is called.
 */
using UnityEngine;

public class SpriteSwitcher : MonoBehaviour
{

     public Material StartMat, DeathMat;
   
    public Renderer ThisRenderer;


    public void SwitchToKillMat()
    {
        ThisRenderer.material = DeathMat;
    }
    

}
