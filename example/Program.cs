// The start: does the engine's part for the scenes of Scenes.cs, one typed command a line.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

Scenes.Register();
Engine.Load(0);
Console.WriteLine(Status());
// Reads one command per line until input ends and prints the status after each one, including
// unknown or malformed commands.
for (string line; (line = Console.ReadLine()) != null;)
{
    // Runs of spaces count as one separator, so a blank line gives no words and is skipped without
    // a status line.
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0)
        continue;
    try
    {
        switch (word[0])
        {
            case "seed":
                Random.InitState(int.Parse(word[1]));
                break;
            case "h":
                // The axis stays set for every later frame until another h command. No frame runs
                // here, so use wait to let it act.
                Input.axes["Horizontal"] = float.Parse(word[1]);
                break;
            case "mouse":
                // Mouse X is held for exactly one frame and then zeroed, so each mouse command
                // turns the aim once.
                Input.axes["Mouse X"] = float.Parse(word[1]);
                Engine.Frame();
                Input.axes["Mouse X"] = 0f;
                break;
            case "press":
                // Engine.Frame clears pressed and released at the end of the frame, so each press
                // or release counts as a single button-down or button-up.
                Input.pressed.Add("Fire1");
                Engine.Frame();
                break;
            case "release":
                Input.released.Add("Fire1");
                Engine.Frame();
                break;
            case "wait":
                // A count of zero or less runs no frame.
                for (int n = int.Parse(word[1]); n > 0; n--)
                    Engine.Frame();
                break;
            case "click":
                Click(word[1]);
                break;
            case "look":
                // Starts from each active object that has no parent. Look then descends only into
                // children whose own active flag is set.
                foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                    Look(root, "");
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("that command needs a word or number after it");
    }
    Console.WriteLine(Status());
}

// A button calls LoadMainGame or LoadMainMenu on the scene's MainMenuSelector.
void Click(string button)
{
    // play maps to PlayButton and menu to MenuButton. An absent or inactive button stops here, so
    // menu does nothing in scene 0, which builds no MenuButton.
    if (GameObject.Find(button == "play" ? "PlayButton" : button == "menu" ? "MenuButton" : "") == null)
    {
        Console.WriteLine("no " + button + " button in this scene");
        return;
    }
    MainMenuSelector menu = Object.FindObjectOfType<MainMenuSelector>();
    if (button == "play")
        menu.LoadMainGame();
    else
        menu.LoadMainMenu();
    // LoadScene only queues the index, and this frame performs the load at its end.
    Engine.Frame();
}

void Look(Transform t, string indent)
{
    Renderer r = t.GetComponent<Renderer>();
    // A renderer adds its material name. The position prints rounded to two decimals by
    // Vector3.ToString.
    Console.WriteLine(indent + t.gameObject.name + " " + t.position + (r == null ? "" : " " + r.material.name));
    for (int i = 0; i < t.childCount; i++)
    {
        if (t.GetChild(i).gameObject.activeSelf)
            Look(t.GetChild(i), indent + "  ");
    }
}

string Status()
{
    string status = $"scene={Engine.scene} cursor={Cursor.visible}/{Cursor.lockState}";
    // Only build index 1, the street, has a States to report, so the menu scenes print just the
    // scene and the cursor.
    if (Engine.scene != 1)
        return status;
    States s = States.i;
    // FirstOrDefault gives null when no hand item is shown, and that prints as none.
    GameObject hand = new[] { s.EggHand, s.CanHand, s.BottleHand }.FirstOrDefault(o => o.activeSelf);
    return status + $" mode={s.Mode} swag={s.swag:0.###} speed={s.curSpeed:0.###} spawned={s.ChunkSpawnedAmount}"
        + $" chunks={Count<KillChunk>()} x={s.PlaceNextMarker.position.x:0.##} item={s.curItem} hand={(hand == null ? "none" : hand.name)}"
        + $" aiming={s.isAiming} meter={s.velMr.slideValue:0.###} meterUI={s.velMr.VelocityUI.activeSelf} launch={s.curLaunchVelocity:0.##}"
        + $" aimDir={s.boyAnim.GetFloat("aimDir"):0.##} projectiles={Count<Projectile>()} splats={Count<ProjectileSplatSc>()}"
        + $" face={s.damagedFace.activeSelf} swagBar={Object.FindObjectOfType<Swagmtry>().slideArm.value:0.###}"
        + $" yaw={Object.FindObjectOfType<CamLockRot>().transform.eulerAngles.y:0.#}";
}

// Counts only components on active objects, so the hidden prefabs are left out.
int Count<T>() => Object.FindObjectsOfType<T>().Length;
