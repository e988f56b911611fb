/*
 * Checks RootData's server clock. After a sync calls back, ServerTime tracks the Unix wall clock
 * and advances one second per 30 frames. A cheat offset must survive a later sync, and the date
 * helpers must convert Unix seconds both ways.
 */
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTimeTests : TestBase
{
    static void Sync()
    {
        bool called = false;
        RootData.instance.SyncServerTime(delegate { called = true; });
        Stopwatch watch = Stopwatch.StartNew();
        // The loop steps the engine and sleeps 5 ms between checks until the callback runs or 5000
        // ms pass.
        while (!called && watch.ElapsedMilliseconds < 5000)
        {
            Engine.Step();
            Thread.Sleep(5);
        }
        Assert.True(called, "the sync did not call back within 5 s");
    }

    static double Clock()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    [Fact]
    public void SyncCallsBackAndServerTimeFollowsTheClockAndTheFrames()
    {
        Sync();
        Assert.InRange(RootData.instance.ServerTime, Clock() - 3, Clock() + 3);

        double before = RootData.instance.ServerTime;
        Engine.RunFrames(30);
        Assert.Equal(before + 1, RootData.instance.ServerTime, 0.01);
    }

    [Fact]
    public void CheatShiftOutlivesALaterSync()
    {
        Sync();
        RootData.instance.SetCheetServerTime(60);
        Assert.InRange(RootData.instance.ServerTime, Clock() + 57, Clock() + 63);

        double shifted = RootData.instance.ServerTime;
        int frame = Time.frameCount;
        Sync();
        // Frames run during the second sync add 1/30 s each, so 15 frames would add 0.5 s to the
        // shifted time.
        Assert.Equal(shifted + (Time.frameCount - frame) / 30.0, RootData.instance.ServerTime, 0.05);
    }

    [Fact]
    public void DateParsersAgree()
    {
        DateTime date = RootData.ParseDateTime(1500000000);
        Assert.Equal(new DateTime(2017, 7, 14, 2, 40, 0), date);
        Assert.Equal(1500000000, RootData.ParseTime(date));
        Assert.Equal(1500000000, RootData.ParseTimeByString("2017-07-14 02:40:00"));
        // 15.9 seconds comes back as 15, so the fraction of a second is dropped.
        Assert.Equal(15, RootData.ParseTime(RootData.ParseDateTime(15.9)));
    }
}
