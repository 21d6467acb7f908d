/*
 * Fills Engine.scenes with one builder per build index: a menu, the street game and a game-over
 * screen, each made of plain GameObjects from Make with components and fields set in code. Street
 * wires one States object to its spawner, material pools, prefabs, boy, meters and camera. Chunk,
 * Target and Projectile assemble the prefab objects that the running scripts copy. Part and the
 * slot objects inside each chunk tell those scripts which material pool or prop pool to draw from.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builds the scenes by build index as an Inspector would set them; the art is named materials.
public static class Scenes
{
    public static void Register()
    {
        // Engine.Load(index) calls scenes[index]: 0 is the menu with a Play button, 1 the street,
        // 2 the game over with Play and Menu buttons.
        Engine.scenes = new Action[] { () => Menu("Menu", "PlayButton"), Street, () => Menu("GameOver", "PlayButton", "MenuButton") };
    }

    static void Menu(string title, params string[] buttons)
    {
        GameObject root = Make(title, null);
        // MainMenuSelector sits on the scene root, where Program and the tests find it with
        // FindObjectOfType.
        root.AddComponent<MainMenuSelector>();
        foreach (string button in buttons)
            Make(button, root);
    }

    static void Street()
    {
        // Built inactive and switched on at the end, so each Awake finds its fields set.
        GameObject root = Make("Street", null);
        // AddComponent wakes only objects active in the hierarchy, so nothing added below receives
        // Awake until root.SetActive(true) at the end.
        root.SetActive(false);

        GameObject game = Make("Game", root);
        States s = game.AddComponent<States>();
        EnvSpawner spawner = game.AddComponent<EnvSpawner>();
        s.MatAs = game.AddComponent<MaterialAssigner>();
        s.MatAs.Road = Mats("Asphalt", "Tarmac");
        s.MatAs.HouseWall = Mats("Brick", "Siding");
        s.MatAs.HouseRoof = Mats("Shingle", "Slate");
        s.MatAs.HousePath = Mats("Gravel", "Flagstone");
        s.MatAs.HouseAccent = Mats("Trim", "Shutter");
        s.ScrollDirection = new Vector3(0f, 0f, -1f);
        s.SideDirection = new Vector3(-1f, 0f, 0f);
        // Both start at 0.1. The tests read startSpeed as the speed a hit is added to.
        s.curSpeed = s.startSpeed = 0.1f;
        s.speedIncrAmount = 0.02f;
        s.movementSideSpeed = 0.2f;
        s.mouseSense = 0.1f;
        s.AwakeSpawnAmount = 6;
        // These sizes match the lengths given to Chunk below, 10 and 20. The tests step each
        // chunk's expected z by them.
        s.ChunkSSize = new Vector3(0f, 0f, 10f);
        s.ChunkMSize = new Vector3(0f, 0f, 20f);

        GameObject prefabs = Make("Prefabs", root);
        // Only this container is inactive; each prefab under it is itself active. A copy parented
        // elsewhere is therefore live and is awoken by Instantiate, while the prefabs stay out of
        // FindObjectsOfType and Find.
        prefabs.SetActive(false);
        // One splat prefab is shared by all three projectiles.
        GameObject splat = Make("Splat", prefabs, default, "Yolk");
        splat.AddComponent<ProjectileSplatSc>();
        splat.AddComponent<Animator>();
        s.EggFly = Projectile("Egg", prefabs, splat);
        s.CanFly = Projectile("Can", prefabs, splat);
        s.BottleFly = Projectile("Bottle", prefabs, splat);
        spawner.RoadsideStatics = new[] { Make("Hydrant", prefabs, Vector3.up, "Hydrant"), Make("Mailbox", prefabs, Vector3.up, "Mailbox") };
        spawner.YardStatics = new[] { Target("Gnome", prefabs), Target("Flamingo", prefabs) };
        spawner.SkyStatics = new[] { Make("Cloud", prefabs, default, "Cloud"), Make("Bird", prefabs, default, "Bird") };
        spawner.ChunkS = new[] { Chunk("ChunkS", prefabs, 10f) };
        spawner.ChunkM = new[] { Chunk("ChunkM", prefabs, 20f) };

        s.SpawnOrigin = Make("SpawnOrigin", root).transform;
        // The marker starts at z −20, which is where the tests expect the first chunk to be
        // placed.
        s.PlaceNextMarker = Make("Marker", root, new Vector3(0f, 0f, -20f)).transform;
        s.PlaceNextMarker.gameObject.AddComponent<EnvMotion>();
        s.ProjCont = Make("ProjCont", root).transform;
        // The test expects this EnvMotion to follow the marker sideways while keeping z at 0.
        s.ProjCont.gameObject.AddComponent<EnvMotion>().isProjSpawner = true;
        GameObject killer = Make("ChunkKiller", root, new Vector3(0f, 0f, -25f));
        killer.tag = "ChunkKiller";
        BoxCollider killZone = killer.AddComponent<BoxCollider>();
        killZone.isTrigger = true;
        // This is a trigger box 100 wide and 40 high, 5 units behind the marker. A chunk's
        // kinematic Rigidbody lets the pair count in Step.
        killZone.size = new Vector3(100f, 40f, 1f);

        GameObject boy = Make("Boy", root, Vector3.up);
        s.boyAnim = boy.AddComponent<Animator>();
        // Setting isAiming to false calls Throw after 0.1 s, which is 0.1 / 0.02 = 5 frames.
        // Setting Splat to true calls StopSplat after 1 s, which is 50 frames. Both go to every
        // component on Boy, including RotateTorso.
        s.boyAnim.events.Add(("isAiming", false, "Throw", 0.1f));
        s.boyAnim.events.Add(("Splat", true, "StopSplat", 1f));
        boy.AddComponent<RotateTorso>();
        s.boyBodyRender = Make("Body", boy, default, "Boy").GetComponent<Renderer>();
        s.boyNormal = s.boyBodyRender.material;
        s.boyAim = Mat("BoyAiming");
        // All three hand items and LaunchPos share this local point.
        Vector3 hand = new Vector3(0.5f, 1f, 0f);
        s.EggHand = Hidden(Make("EggHand", boy, hand, "Egg"));
        s.CanHand = Hidden(Make("CanHand", boy, hand, "Can"));
        s.BottleHand = Hidden(Make("BottleHand", boy, hand, "Bottle"));
        s.LaunchPos = Make("LaunchPos", boy, hand);
        // This −45° roll about Z tilts LaunchPos.up. The throw test expects the projectile
        // velocity to be LaunchPos.up times curLaunchVelocity.
        s.LaunchPos.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -45f));
        s.damagedFace = Hidden(Make("DamagedFace", boy, new Vector3(0f, 1.6f, 0f), "Bruise"));

        GameObject meter = Make("VelocityMeter", root);
        s.velMr = meter.AddComponent<Velocitymtr>();
        s.velMr.isActive = false;
        s.velMr.VelocityUI = Hidden(Make("VelocityUI", meter));
        // The meter's slider sits on the hidden VelocityUI, so showing the UI shows the slider
        // too.
        s.velMr.slideArm = s.velMr.VelocityUI.AddComponent<Slider>();
        Swagmtry swag = Make("SwagMeter", root).AddComponent<Swagmtry>();
        swag.slideArm = swag.gameObject.AddComponent<Slider>();
        GameObject cam = Make("Camera", root, new Vector3(0f, 6f, -10f));
        // The camera starts with pitch 20, yaw 10 and roll 5. The camera test checks that yaw is
        // replaced while pitch and roll survive a frame.
        cam.transform.localRotation = Quaternion.Euler(new Vector3(20f, 10f, 5f));
        cam.AddComponent<CamLockRot>();

        // Wake walks the components, then the children in order. Game is the first child, so
        // States, EnvSpawner and MaterialAssigner receive Awake in that order, before the other
        // scripts.
        root.SetActive(true);
    }

    // The ground box spans road and yards; a house and its yard every 10 units.
    static GameObject Chunk(string name, GameObject parent, float length)
    {
        GameObject chunk = Make(name, parent);
        chunk.AddComponent<EnvMotion>();
        chunk.AddComponent<KillChunk>();
        // Kinematic, so Step never moves the chunk, but having a Rigidbody lets its boxes report
        // contacts with the killer and with projectiles.
        chunk.AddComponent<Rigidbody>().isKinematic = true;
        BoxCollider ground = chunk.AddComponent<BoxCollider>();
        // The box spans z 0 to length, y −1 to 0 and x −30 to 30. Its top face is the ground at y
        // 0.
        ground.center = new Vector3(0f, -0.5f, length / 2f);
        ground.size = new Vector3(60f, 1f, length);
        Part("Road", chunk, new Vector3(0f, 0f, length / 2f), false);
        // One house per 10 units at z = 5, 15, …: a 10-unit chunk gets one house at 5, a 20-unit
        // chunk gets two at 5 and 15.
        for (float z = 5f; z < length; z += 10f)
        {
            Part("Wall", chunk, new Vector3(16f, 2f, z), true);
            Part("Roof", chunk, new Vector3(16f, 4.5f, z), false);
            Part("Accent", chunk, new Vector3(13.5f, 2f, z), true);
            Part("Path", chunk, new Vector3(11f, 0f, z), false);
            Part("Door", chunk, new Vector3(13.5f, 1f, z), true);
            // Each house gets four slots: roadside 3 units nearer and 4 out, the yard at x 8, the
            // sky 12 up, and one on the far side at x −8.
            foreach (var slot in new[] { ("Roadside", new Vector3(4f, 0f, z - 3f)), ("Yard", new Vector3(8f, 0f, z)), ("Sky", new Vector3(0f, 12f, z)), ("", new Vector3(-8f, 0f, z)) })
                Make(slot.Item1 + "Slot", chunk, slot.Item2).AddComponent<SpawnAtLocation>().SpawnType = slot.Item1;
        }
        return chunk;
    }

    // Each part's placeholder material and MatType are its name; the assigner knows no Door.
    static void Part(string matType, GameObject chunk, Vector3 position, bool rotate180)
    {
        // The placeholder material gets the part's own name. This is the name the street test
        // accepts for a MatType that has no pool.
        AssignMaterial part = Make(matType, chunk, position, matType).AddComponent<AssignMaterial>();
        part.MatType = matType;
        part.rotate180 = rotate180;
    }

    static GameObject Target(string name, GameObject parent)
    {
        // The target stands 1 up and wears a material named after itself.
        GameObject target = Make(name, parent, Vector3.up, name);
        target.tag = "Target";
        target.AddComponent<TargetScript>();
        // Setting Die to true calls SwitchToKillMat after 0.5 s, which is 25 frames. The hit test
        // waits exactly 25 frames for it.
        target.AddComponent<Animator>().events.Add(("Die", true, "SwitchToKillMat", 0.5f));
        SpriteSwitcher sprite = target.AddComponent<SpriteSwitcher>();
        sprite.ThisRenderer = target.GetComponent<Renderer>();
        // StartMat is the same Material object the renderer starts with.
        sprite.StartMat = sprite.ThisRenderer.material;
        sprite.DeathMat = Mat(name + "Splatted");
        target.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
        return target;
    }

    static GameObject Projectile(string name, GameObject parent, GameObject splat)
    {
        GameObject projectile = Make(name, parent, default, name);
        projectile.AddComponent<Projectile>().SplatObj = splat;
        // This Rigidbody is non-kinematic with gravity on, so Step moves the copies each frame.
        projectile.AddComponent<Rigidbody>();
        projectile.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.4f, 0.3f);
        return projectile;
    }

    static GameObject Make(string name, GameObject parent, Vector3 position = default, string material = null)
    {
        var o = new GameObject(name);
        // Passing false keeps position as the local offset. A null parent leaves the object at the
        // top level.
        o.transform.SetParent(parent?.transform, false);
        o.transform.localPosition = position;
        // Only objects given a material get a Renderer, which Look, SpriteSwitcher and the tests
        // read.
        if (material != null)
            o.AddComponent<Renderer>().material = Mat(material);
        return o;
    }

    static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    /// <summary>
    /// Each call makes a new Material, so two calls with the same name give distinct objects.
    /// </summary>
    static Material Mat(string name) => new Material { name = name };

    static Material[] Mats(params string[] names) => names.Select(Mat).ToArray();
}
