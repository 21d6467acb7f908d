/*
 * Runs the example game in the stub engine under xUnit, with a fresh scene load per test. Play
 * registers the scenes, clears held axes, seeds Random with 1 and loads the street, returning its
 * States. Frames, Until, Fire and Mouse then feed input and step frames while each test reads
 * fields and found objects. All of this is static engine and input state shared between tests,
 * which is why the assembly turns off parallel runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static States Play()
    {
        Scenes.Register();
        Input.axes.Clear();
        // The fixed seed makes the chunk sizes, materials and props the same on every run.
        Random.InitState(1);
        Engine.Load(1);
        return States.i;
    }

    static void Frames(int n)
    {
        for (; n > 0; n--)
            Engine.Frame();
    }

    static void Until(Func<bool> done)
    {
        // Gives up after 1000 frames, so an unmet condition fails the assert that follows instead
        // of hanging the test.
        for (int n = 0; n < 1000 && !done(); n++)
            Engine.Frame();
    }

    /// <summary>
    /// Takes Input.pressed or Input.released. The frame clears the set afterwards, so the button
    /// holds for one frame only.
    /// </summary>
    static void Fire(HashSet<string> buttons)
    {
        buttons.Add("Fire1");
        Engine.Frame();
    }

    static void Mouse(float x)
    {
        Input.axes["Mouse X"] = x;
        Engine.Frame();
        Input.axes["Mouse X"] = 0f;
    }

    [Fact]
    public void MenuAndGameOverFreeTheCursorAndTheirButtonsLoadScenes()
    {
        Play();
        Engine.Load(0);
        Assert.Equal((true, CursorLockMode.Confined), (Cursor.visible, Cursor.lockState));
        Object.FindObjectOfType<MainMenuSelector>().LoadMainGame();
        // LoadMainGame only queues scene 1, and the load happens at the end of this frame.
        Engine.Frame();
        Assert.Equal(1, Engine.scene);
        Engine.Load(2);
        Assert.Equal((true, CursorLockMode.Confined), (Cursor.visible, Cursor.lockState));
        Object.FindObjectOfType<MainMenuSelector>().LoadMainMenu();
        Engine.Frame();
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void PlayLocksTheCursorAndKeepsOneStates()
    {
        States first = Play();
        Assert.Equal((false, CursorLockMode.Locked), (Cursor.visible, Cursor.lockState));
        States second = first.gameObject.AddComponent<States>();
        // The duplicate's Awake ran when it was added. This frame runs the destroy queue, after
        // which the duplicate equals null.
        Engine.Frame();
        Assert.True(second == null && first != null);
        Assert.Same(first, States.i);
        // A second Play loads the street anew, so States.i is a new instance.
        Assert.NotSame(first, Play());
    }

    [Fact]
    public void StreetIsBuiltEndToEndAndDressedFromThePools()
    {
        States s = Play();
        KillChunk[] chunks = Object.FindObjectsOfType<KillChunk>();
        Assert.Equal(s.AwakeSpawnAmount, chunks.Length);
        float z = -20f;
        foreach (KillChunk chunk in chunks)
        {
            Assert.Equal(z, chunk.transform.position.z, 3);
            // Each chunk starts where the previous one ends. For example, ChunkS then ChunkM puts
            // them at −20, −10 and 10.
            z += chunk.gameObject.name == "ChunkS" ? s.ChunkSSize.z : s.ChunkMSize.z;
        }
        var pools = new Dictionary<string, Material[]> { ["Road"] = s.MatAs.Road, ["Wall"] = s.MatAs.HouseWall, ["Roof"] = s.MatAs.HouseRoof, ["Accent"] = s.MatAs.HouseAccent, ["Path"] = s.MatAs.HousePath };
        AssignMaterial[] parts = Object.FindObjectsOfType<AssignMaterial>();
        // A part with a pool wears one of that pool's materials. Door has no pool and keeps the
        // placeholder named after itself.
        Assert.All(parts, p => Assert.Contains(p.Rnd.material.name, pools.GetValueOrDefault(p.MatType)?.Select(m => m.name) ?? new[] { p.gameObject.name }));
        // Rotated parts face either yaw 0 or yaw 180, and both occur.
        Assert.Equal(new[] { 0.0, 180.0 }, parts.Where(p => p.rotate180).Select(p => Math.Round(p.transform.eulerAngles.y)).Distinct().Order());
        var props = new Dictionary<string, GameObject[]> { ["Roadside"] = s.EnvSpwnr.RoadsideStatics, ["Yard"] = s.EnvSpwnr.YardStatics, ["Sky"] = s.EnvSpwnr.SkyStatics };
        foreach (SpawnAtLocation slot in Object.FindObjectsOfType<SpawnAtLocation>())
        {
            // A slot whose type has a prop pool holds exactly one prop from it; every other slot
            // stays empty.
            Assert.Equal(props.ContainsKey(slot.SpawnType) ? 1 : 0, slot.transform.childCount);
            if (slot.transform.childCount == 1)
                Assert.Contains(props[slot.SpawnType], p => p.name == slot.transform.GetChild(0).gameObject.name);
        }
    }

    [Fact]
    public void StreetScrollsInPlayOnlyAndSteersWithinBounds()
    {
        States s = Play();
        Transform marker = s.PlaceNextMarker;
        float z = marker.position.z;
        Engine.Frame();
        // One frame moves the marker by ScrollDirection.z × curSpeed = −1 × 0.1, from −20 to
        // −20.1.
        Assert.Equal(z + s.ScrollDirection.z * s.curSpeed, marker.position.z, 4);
        s.Mode = "Splat";
        z = marker.position.z;
        Engine.Frame();
        Assert.Equal(z, marker.position.z);
        s.Mode = "Play";
        Input.axes["Horizontal"] = 1f;
        Engine.Frame();
        // With Horizontal at 1 the step is −1 × 0.2 × (0.1 + 0.43) = −0.106 per frame, so steering
        // right moves toward negative x.
        float step = s.SideDirection.x * s.movementSideSpeed * (s.curSpeed + 0.43f);
        Assert.Equal(step, marker.position.x, 4);
        Assert.Equal((marker.position.x, 0f), (s.ProjCont.position.x, s.ProjCont.position.z));
        Frames(200);
        // Steering stops at −7.58 but may pass it by less than one step, so x lies in [−7.686,
        // −7.58].
        Assert.InRange(marker.position.x, -7.58f + step, -7.58f);
        Input.axes["Horizontal"] = -1f;
        Frames(400);
        // Mirrored: the far side stops between 7.58 and 7.686.
        Assert.InRange(marker.position.x, 7.58f, 7.58f - step);
    }

    [Fact]
    public void ChunkAtTheKillerIsReplacedAtTheMarkerAndRemoved()
    {
        States s = Play();
        KillChunk first = Object.FindObjectOfType<KillChunk>();
        // A seventh chunk is spawned once the first chunk reaches the killer's trigger.
        Until(() => s.ChunkSpawnedAmount > s.AwakeSpawnAmount);
        KillChunk[] chunks = Object.FindObjectsOfType<KillChunk>();
        Assert.Equal(s.AwakeSpawnAmount + 1, chunks.Length);
        // The new chunk is the last one in the found list, placed at the marker.
        Assert.Equal(s.PlaceNextMarker.position, chunks.Last().transform.position);
        Frames(4);
        Assert.True(first != null);
        Engine.Frame();
        // The old chunk still exists four frames after its replacement and is gone one frame
        // later.
        Assert.True(first == null);
    }

    [Fact]
    public void AimingShowsAnItemAndRunsTheMeterUntilRelease()
    {
        States s = Play();
        Fire(Input.pressed);
        // Pressing Fire1 starts aiming with the meter at 0.6, rising, and its UI shown.
        Assert.Equal((true, 0.6f, true, true), (s.isAiming, s.velMr.slideValue, s.velMr.adding, s.velMr.VelocityUI.activeSelf));
        // The shown hand's name without Hand, lowercased, equals curItem; for example EggHand
        // gives egg.
        Assert.Equal(s.curItem, new[] { s.EggHand, s.CanHand, s.BottleHand }.Single(h => h.activeSelf).name.Replace("Hand", "").ToLower());
        Assert.Same(s.boyAim, s.boyBodyRender.material);
        Mouse(0.005f);
        Assert.Equal(0f, s.boyAnim.GetFloat("aimDir"));
        Mouse(3f);
        // 3 × mouseSense 0.1 = 0.3. A 0.005 move left aimDir at 0, and the ±20 moves below pin it
        // to 1 and then 0.
        Assert.Equal(0.3f, s.boyAnim.GetFloat("aimDir"), 4);
        Mouse(20f);
        Assert.Equal(1f, s.boyAnim.GetFloat("aimDir"));
        Mouse(-20f);
        Assert.Equal(0f, s.boyAnim.GetFloat("aimDir"));
        Until(() => !s.velMr.adding);
        // The meter rises to just past 1, turns, then falls to just below 0 and turns again.
        Assert.InRange(s.velMr.slideValue, 1f, 1.03f);
        Until(() => s.velMr.adding);
        Assert.InRange(s.velMr.slideValue, -0.03f, 0f);
        Until(() => s.velMr.slideValue > 0.3f);
        Fire(Input.released);
        float value = s.velMr.slideValue;
        Engine.Frame();
        Assert.Equal((false, value), (s.isAiming, s.velMr.slideValue));
        // For example, a value of 0.4 gives −25.455 × 0.4 + 17.090 = 6.908.
        Assert.Equal(-25.455f * value + 17.090f, s.curLaunchVelocity);
    }

    [Fact]
    public void ThrowLaunchesTheHeldItemFromLaunchPosOnce()
    {
        States s = Play();
        Fire(Input.pressed);
        string item = s.curItem;
        Until(() => !s.velMr.adding);
        // Waiting for the falling meter to drop below 0.3 puts the release inside the scoring
        // window.
        Until(() => s.velMr.slideValue < 0.3f);
        Fire(Input.released);
        // The projectile appears only after the 5-frame Throw event.
        Until(() => Object.FindObjectOfType<Projectile>() != null);
        Transform p = Object.FindObjectOfType<Projectile>().transform;
        Assert.Equal((item, s.ProjCont), (p.gameObject.name.ToLower(), p.parent));
        // Compared as strings, so both positions are rounded to two decimals before comparing.
        Assert.Equal(s.LaunchPos.transform.position.ToString(), p.position.ToString());
        Assert.Equal(s.LaunchPos.transform.up * s.curLaunchVelocity, p.GetComponent<Rigidbody>().velocity);
        Assert.Equal(-1f, p.localScale.y);
        Assert.Equal(("None", false, false), (s.curItem, s.velMr.VelocityUI.activeSelf, s.EggHand.activeSelf || s.CanHand.activeSelf || s.BottleHand.activeSelf));
        // A second Throw adds nothing, because curItem is now None.
        s.boyAnim.GetComponent<RotateTorso>().Throw();
        Assert.Single(Object.FindObjectsOfType<Projectile>());
    }

    [Fact]
    public void ImpactLeavesASplatAndATargetHitRaisesSpeedAndSwag()
    {
        States s = Play();
        s.Mode = "Pause";
        TargetScript target = Object.FindObjectOfType<TargetScript>();
        // The first egg falls on the road at the origin; the second falls onto the target from 3
        // units above it.
        foreach (Vector3 over in new[] { default, target.transform.position })
        {
            GameObject egg = Object.Instantiate(s.EggFly, s.ProjCont);
            egg.transform.position = over + new Vector3(0f, 3f, 0f);
            Until(() => egg == null);
            Assert.True(egg == null);
        }
        Assert.Equal(2, Object.FindObjectsOfType<ProjectileSplatSc>().Length);
        // Only the target hit counts: speed goes 0.1 + 0.02 = 0.12, and swag goes 0.314 + 0.08 =
        // 0.394.
        Assert.Equal((s.startSpeed + s.speedIncrAmount, 0.314f + 0.08f), (s.curSpeed, s.swag));
        // 25 frames is the 0.5 s Die delay before SwitchToKillMat.
        Frames(25);
        Assert.Same(target.GetComponent<SpriteSwitcher>().DeathMat, target.GetComponent<Renderer>().material);
    }

    [Fact]
    public void BadReleaseSplatsAndStopsPlayUntilStopSplat()
    {
        States s = Play();
        Fire(Input.pressed);
        // A release one frame after the press finds the meter at 0.6 or above, outside the window,
        // so the throw has no velocity.
        Fire(Input.released);
        Assert.Equal(0f, s.curLaunchVelocity);
        Until(() => s.Mode == "Splat");
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        Assert.Equal((0.314f - 0.08f, true), (s.swag, s.damagedFace.activeSelf));
        float z = s.PlaceNextMarker.position.z;
        Fire(Input.pressed);
        // During Splat, Fire does not start aiming and the street does not scroll.
        Assert.Equal((false, z), (s.isAiming, s.PlaceNextMarker.position.z));
        // Play resumes with StopSplat, 50 frames after Splat.
        Until(() => s.Mode == "Play");
        Assert.Equal(("Play", false), (s.Mode, s.damagedFace.activeSelf));
    }

    [Fact]
    public void FifthSplatInARowOpensGameOver()
    {
        Play();
        for (int splats = 1; splats <= 5; splats++)
        {
            Fire(Input.pressed);
            Fire(Input.released);
            // Sixty frames cover the 50-frame StopSplat delay. After four splats swag is 0.314 − 4
            // × 0.08 = −0.006, so the fifth splat opens game over.
            Frames(60);
            Assert.Equal(splats < 5 ? 1 : 2, Engine.scene);
        }
    }

    [Fact]
    public void SwagMeterShowsSwagFullAboveOne()
    {
        States s = Play();
        Slider bar = Object.FindObjectOfType<Swagmtry>().slideArm;
        Engine.Frame();
        Assert.Equal(s.swag, bar.value);
        s.swag = 1.5f;
        Engine.Frame();
        // The bar follows swag but stops at 1.
        Assert.Equal(1f, bar.value);
    }

    [Fact]
    public void CameraHoldsItsYawAndKeepsPitchAndRoll()
    {
        Play();
        CamLockRot cam = Object.FindObjectOfType<CamLockRot>();
        Vector3 before = cam.transform.eulerAngles;
        Engine.Frame();
        // Compared as rounded strings to absorb float error in the round trip through Euler
        // angles.
        Assert.Equal(new Vector3(before.x, cam.lockRotate.y, before.z).ToString(), cam.transform.eulerAngles.ToString());
    }

    [Fact]
    public void MeterScoresOnlyStrictlyInsideItsWindow()
    {
        Velocitymtr meter = Play().velMr;
        foreach ((float at, float velocity) in new[] { (0.042f, 0f), (0.043f, 15.995f), (0.592f, 2.021f), (0.593f, 0f) })
        {
            meter.slideValue = at;
            // The scoring window is open at 0.043 and 0.592 but closed at 0.042 and 0.593. At
            // 0.043 the velocity is 17.090 − 25.455 × 0.043 = 15.995.
            Assert.Equal(velocity, meter.CalculateValue(), 3);
        }
    }

    [Fact]
    public void LoseSpeedChecksForGameOverBeforeSubtracting()
    {
        States s = Play();
        s.swag = 0.01f;
        s.LoseSpeed();
        Engine.Frame();
        // At 0.01 the game goes on and swag drops to 0.01 − 0.08 = −0.07, rounded here to absorb
        // float error.
        Assert.Equal((1, -0.07f), (Engine.scene, (float)Math.Round(s.swag, 4)));
        s.swag = 0f;
        s.LoseSpeed();
        Engine.Frame();
        // At exactly 0 the check happens first and opens game over.
        Assert.Equal(2, Engine.scene);
    }
}
