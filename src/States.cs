/*
 * The shared hub, reached through the static States.i. It holds the mode, motion, spawning, item
 * and sound settings that the other components read and write. It also performs shared actions:
 * showing or hiding the held item, splatting the player, and changing speed and swag. Mode is a
 * plain string compared exactly by other scripts. Those scripts use States.i in their own Awake,
 * so this Awake must run before theirs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class States : MonoBehaviour
{

    public static States i;


    
    /// <summary>
    /// Modes: Pause, Play, Cutscene, Splat
    /// </summary>
    [Tooltip("Modes: Pause, Play, Cutscene, Splat")]
    public string Mode = "Play";



    public bool isAiming = false;

    /// <summary>
    /// Swag is shown by Swagmtry. It goes up by 0.08 with each IncSpeed and down by 0.08 with each
    /// LoseSpeed.
    /// </summary>
    public float swag = 0.314f;

    [Header("MotionData")]
    public Vector3 ScrollDirection;
    public Vector3 SideDirection;
    public float curSpeed;
    public float startSpeed;
    public float speedIncrAmount;
    public float movementSideSpeed = 1f;
    public float mouseSense;

    public GameObject damagedFace;
    public Animator boyAnim;
    public Renderer boyBodyRender;
    public Material boyNormal, boyAim;

    [Header("SpawnData")]
    public int ChunkSpawnedAmount;
    public int AwakeSpawnAmount;
    public Transform SpawnOrigin;
    public Transform PlaceNextMarker;
    public Vector3 ChunkSSize, ChunkMSize, ChunkLSize;

    [Header("Item Data")]
    public string curItem = "egg";
    public GameObject EggHand, CanHand, BottleHand, EggFly, CanFly, BottleFly;
    public GameObject LaunchPos;
    public Transform ProjCont;
    public float curLaunchVelocity;
    public float maxLaunchVelocity, minLaunchVelocity;


    public EnvSpawner EnvSpwnr;
    public MaterialAssigner MatAs;
    public Velocitymtr velMr;


    [Header("Sound Data")]
    public AudioSource BoySound;

    public AudioClip ThrowSound;
    public AudioClip AimSound;

    private void Awake()
    {
        // A duplicate destroys only this component, not its GameObject. The code below still runs
        // for it.
        if (i != null && i != this)
        {
            Destroy(this);

        }
        else
        {
            i = this;
        }


        if (Mode == "Play")
        {
            Cursor.lockState = CursorLockMode.Locked;

            Cursor.visible = false;
        }



        // Expects the EnvSpawner on this same GameObject, and replaces any value set in the
        // Inspector.
        EnvSpwnr = gameObject.GetComponent<EnvSpawner>();


    }

    public void IncSpeed()
    {


        // EnvMotion reads curSpeed every physics step, so each hit speeds up the scrolling at
        // once.
        curSpeed += speedIncrAmount;
        swag += 0.08f;
    }

    public void LoseSpeed()
    {

        // The check comes before the subtraction. From 0.314 with no hits, four splats bring swag
        // to about -0.006, and the fifth splat loads scene 2.
        if (swag <= 0f)
        {
            SceneManager.LoadScene(2);
        }
        swag -= 0.08f;
    }


    public void ShowItem()
    {
        boyBodyRender.material = boyAim;

        EggHand.SetActive(false);
        BottleHand.SetActive(false);
        CanHand.SetActive(false);

        // The upper bound 3 is excluded, so each of the three items has equal odds. All hand
        // models are hidden first, so only the chosen one shows.
        int Picker = Random.Range(0, 3);
        if (Picker == 0)
        {   
            curItem = "egg";
            EggHand.SetActive(true);
        }
        else
        if (Picker == 1)
        {
            curItem = "can";
            CanHand.SetActive(true);
        }
        else
        if (Picker == 2)
        {
            curItem = "bottle";
            BottleHand.SetActive(true);
        }

        Debug.Log("New Item: " + curItem);

    }

    public void HideItem()
    {
        boyBodyRender.material = boyNormal;

        EggHand.SetActive(false);
        BottleHand.SetActive(false);
        CanHand.SetActive(false);
    }

    public void Splat()
    {
        LoseSpeed();
        damagedFace.SetActive(true);

        boyAnim.SetTrigger("Splat");

        HideItem();

        isAiming = false;

        // While Mode is Splat, EnvMotion and RotateTorso ignore input until StopSplat sets Play
        // again.
        Mode = "Splat";

    }

}
