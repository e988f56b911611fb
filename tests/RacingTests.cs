/*
 * Exercises the race actors outside a scene. The first test builds a horse by hand from the named
 * children, clips and components that RacingHorse uses, plus a spline with a positioned box. It
 * then drives the horse through waiting, idle animations, running, goal, result and removal. The
 * second test sets each RacingDog's distance and private side position by reflection, then calls
 * the private DoAI step for all dogs every frame. It checks that dogs alongside each other move
 * apart and that side positions stop at plus or minus 5.5.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RacingTests : TestBase
{
    static void Clip(Animation animation, string name, float length)
    {
        AnimationClip clip = new AnimationClip();
        // The clips carry no curves and only their length is set: 10 s for the horse clips and 60
        // s for the spline take.
        clip.length = length;
        animation.AddClip(clip, name);
    }

    [Fact]
    public void HorseWaitsAtItsGateRunsItsSectionsToTheGoalAndIsRemoved()
    {
        GameObject go = new GameObject("Horse");
        ParticleSystem dust = Host.Child(go, "DustStorm").AddComponent<ParticleSystem>();
        Host.Child(go, "Rider_Bip01");
        foreach (string part in new string[] { "horse_chun", "rider_cap", "rider_polygon", "horse_body" })
        {
            Host.Child(go, part).AddComponent<Renderer>();
        }
        AudioSource audio = go.AddComponent<AudioSource>();
        Animation animation = go.AddComponent<Animation>();
        foreach (string name in new string[] { "WhipRun", "NormalRun", "Ready1", "Ready2", "Ready4" })
        {
            Clip(animation, name, 10f);
        }
        RacingHorse horse = go.AddComponent<RacingHorse>();

        GameObject spline = new GameObject("Spline");
        Clip(spline.AddComponent<Animation>(), "Take 001", 60f);
        GameObject box = Host.Child(spline, "Box01");
        // The horse's start is checked against this box: x 10 becomes 11.4 for gate 2 of 5, while
        // z 5 is kept.
        box.transform.position = new Vector3(10f, 0f, 5f);
        box.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Host.Child(box, "Box02");
        UISprite cap = new GameObject("Cap").AddComponent<UISprite>();
        // Each of the five section times is 1, and the race distance is 1000. With these values
        // the horse has moved about 240 after 30 frames and reaches the goal within 100 more
        // frames.
        SimulatorRecodedData record = new SimulatorRecodedData { hno = 3, S1T = 1, S2T = 1, S3T = 1, S4T = 1, G1T = 1 };
        RootData.instance.CUR_RACE_DISTANCE = 1000;

        horse.InitHorse(record, spline, 2, 5, cap.gameObject);
        Assert.Equal(RacingHorseState.Waiting, horse.m_RacingHorseState);
        Assert.Equal(11.4f, go.transform.position.x, 4);
        Assert.Equal(5f, go.transform.position.z, 4);
        Assert.Equal("[TORRIREX]monitor-sign_05-horse_no(rank)-3", cap.spriteName);
        Assert.True(animation.IsPlaying("Ready1") || animation.IsPlaying("Ready4"));

        horse.SelectAni();
        // After SelectAni, Ready2 is playing within 30 frames, and Ready1 or Ready4 plays again
        // within 32 more.
        Engine.RunFrames(30);
        Assert.True(animation.IsPlaying("Ready2"));
        Engine.RunFrames(32);
        Assert.True(animation.IsPlaying("Ready1") || animation.IsPlaying("Ready4"));

        // The simulation start time is set to the current time just before RunHorse.
        RootData.instance.m_fSimulStartTime = Time.time;
        horse.RunHorse();
        Assert.True(animation.IsPlaying("NormalRun") && audio.isPlaying && dust.isPlaying);
        Engine.RunFrames(30);
        Assert.Equal(RacingHorseState.Run, horse.m_RacingHorseState);
        Assert.Equal(240f, horse.m_fMoveDistance, 0);

        Engine.RunFrames(100);
        Assert.Equal(RacingHorseState.Goal, horse.m_RacingHorseState);
        horse.Result();
        Assert.Equal(RacingHorseState.Result, horse.m_RacingHorseState);

        horse.RemoveHorse();
        // Removing the horse destroys the spline object as well, so Unity's null comparison on it
        // becomes true.
        Assert.True(spline == null);
        Assert.False(dust.isPlaying);
    }

    static float Side(RacingDog dog)
    {
        // m_fSidePos is private, so both helpers reach it by reflection.
        return (float)typeof(RacingDog).GetField("m_fSidePos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dog);
    }

    static RacingDog Dog(float distance, float side)
    {
        RacingDog dog = new GameObject("Dog").AddComponent<RacingDog>();
        dog.m_fMoveDistance = distance;
        typeof(RacingDog).GetField("m_fSidePos", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dog, side);
        return dog;
    }

    static void Think(float seconds, params RacingDog[] dogs)
    {
        MethodInfo doAI = typeof(RacingDog).GetMethod("DoAI", BindingFlags.Instance | BindingFlags.NonPublic);
        List<RacingDog> all = new List<RacingDog>(dogs);
        foreach (RacingDog dog in dogs)
        {
            // Every dog gets the full list, itself included, before any step runs.
            dog.SetOthers(all);
        }
        // All dogs step once per frame time, in list order, until the given number of seconds has
        // passed.
        for (float t = 0f; t < seconds; t += Engine.FrameTime)
        {
            foreach (RacingDog dog in dogs)
            {
                doAI.Invoke(dog, new object[] { Engine.FrameTime });
            }
        }
    }

    [Fact]
    public void DogStepsAwayFromADogAlongsideAndStaysOnTheTrack()
    {
        RootData.instance.CUR_RACE_DISTANCE = 1000;
        // These dogs are 1 apart in distance and 0.3 apart sideways. The lower one must move down
        // and the upper one up within one second.
        RacingDog lower = Dog(100f, 1.0f);
        RacingDog upper = Dog(101f, 1.3f);
        Think(1f, lower, upper);
        Assert.True(Side(lower) < 1.0f, "lower dog at " + Side(lower));
        Assert.True(Side(upper) > 1.3f, "upper dog at " + Side(upper));

        RacingDog alone = Dog(100f, 5.3f);
        Think(5f, alone);
        // A lone dog at 5.3 ends exactly at 5.5. Further on, the pair at -5.3 and -4.8 leaves the
        // inside dog exactly at -5.5.
        Assert.Equal(5.5f, Side(alone));

        RacingDog inside = Dog(600f, -5.3f);
        RacingDog outside = Dog(610f, -4.8f);
        Think(5f, inside, outside);
        Assert.Equal(-5.5f, Side(inside));
    }
}
