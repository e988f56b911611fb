using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Empty frame type for the ModalHelp tests. The test builds it by hand under the root, with the
/// object named after the type.
/// </summary>
public class FrameModalHelp : FrameBase
{
}

public class FrameTests : TestBase
{
    static RootBase StartLobby()
    {
        Engine.LoadScene(Scene.LOBBY.ToString());
        Engine.Step();
        return RootBase.GetRoot;
    }

    static string Text(FrameBase frame, string child)
    {
        return frame.transform.Find(child).GetComponent<UILabel>().text;
    }

    [Fact]
    public void MainFrameReplacesTheMainFrameAndCannotBeDetached()
    {
        RootBase root = StartLobby();
        FrameBase play = root.GetActiveMainFrame();

        FrameBase entry = root.AttachFrame(FRAME_NAME.MainEntry);
        Assert.False(play.IsActive());
        Assert.True(entry.IsActive());
        Assert.Same(entry, root.GetActiveMainFrame());

        // A main frame cannot be detached: the call gives null and the frame stays active.
        Assert.Null(root.DetachFrame(FRAME_NAME.MainEntry));
        Assert.True(entry.IsActive());

        // Attaching MainIntro here gives null and leaves MainEntry as the active main frame.
        Assert.Null(root.AttachFrame(FRAME_NAME.MainIntro));
        Assert.Same(entry, root.GetActiveMainFrame());
        Assert.True(entry.IsActive());
    }

    [Fact]
    public void ModalsStackTenAboveTheTopModalAndDetachAllClosesThem()
    {
        RootBase root = StartLobby();
        GameObject helpObject = new GameObject("FrameModalHelp");
        helpObject.transform.parent = root.transform;
        helpObject.AddComponent<UIPanel>();
        helpObject.AddComponent<FrameModalHelp>();
        helpObject.SetActive(false);

        FrameBase alert = root.AttachFrame(FRAME_NAME.ModalAlert);
        FrameBase help = root.AttachFrame(FRAME_NAME.ModalHelp);
        // The first modal gets depth 5. Each later one goes ten above the current top modal, so
        // the second gets 15.
        Assert.Equal(5, alert.GetComponent<UIPanel>().depth);
        Assert.Equal(15, help.GetComponent<UIPanel>().depth);
        Assert.Same(help, root.GetMostTopModal());

        // Closes every modal but keeps the main frame showing.
        root.DetachAllModalFrame();
        Assert.False(alert.IsActive());
        Assert.False(help.IsActive());
        Assert.True(root.GetActiveMainFrame().IsActive());

        root.AttachFrame(FRAME_NAME.ModalAlert);
        root.AttachFrame(FRAME_NAME.ModalHelp);
        // DetachAllFrame also keeps the main frame. Afterwards the alert can no longer be found by
        // name.
        root.DetachAllFrame();
        Assert.False(alert.IsActive());
        Assert.False(help.IsActive());
        Assert.True(root.GetActiveMainFrame().IsActive());
        Assert.Null(root.GetFrame(FRAME_NAME.ModalAlert));
    }

    [Fact]
    public void AlertButtonsCloseItAndCallTheirActions()
    {
        RootBase root = StartLobby();
        List<string> calls = new List<string>();

        // Each button closes the alert and calls only its own action once, giving the order
        // cancel, ok.
        root.ShowAlert("T", "M", AlertButtonType.OK_CANCEL, delegate { calls.Add("ok"); }, delegate { calls.Add("cancel"); });
        FrameModalAlert alert = (FrameModalAlert)root.GetFrame(FRAME_NAME.ModalAlert);
        Assert.Equal("T", Text(alert, "Title"));
        Assert.Equal("M", Text(alert, "Message"));
        Assert.True(alert.transform.Find("ButtonCancel").gameObject.activeSelf);
        alert.OnClickCancel();
        Assert.False(alert.IsActive());

        // ShowAlert reuses the same alert object. A plain OK alert hides the cancel button.
        root.ShowAlert("T", "M", AlertButtonType.OK, delegate { calls.Add("ok"); }, delegate { calls.Add("cancel"); });
        Assert.False(alert.transform.Find("ButtonCancel").gameObject.activeSelf);
        alert.OnClickOK();
        Assert.False(alert.IsActive());
        Assert.Equal(new[] { "cancel", "ok" }, calls);
    }

    [Fact]
    public void BackgroundShowsReloadsOnlyOnANewNameAndHidesOnEmpty()
    {
        RootBase root = StartLobby();
        UITexture background = root.transform.Find("Background").GetComponent<UITexture>();

        root.SetBackground("bg_lobby");
        Assert.True(background.gameObject.activeSelf);
        // Puts in a texture by hand to show that repeating the same name leaves it alone, while a
        // new name clears it for reloading.
        Texture shown = new Texture2D(4, 4);
        background.mainTexture = shown;
        root.SetBackground("bg_lobby");
        Assert.Same(shown, background.mainTexture);
        root.SetBackground("bg_game");
        Assert.Null(background.mainTexture);

        // An empty name hides the background instead of loading.
        root.SetBackground("");
        Assert.False(background.gameObject.activeSelf);
    }

    [Fact]
    public void DynamicLabelCountsToItsValueWithCommas()
    {
        GameObject go = new GameObject("Count");
        DynamicLabel counter = go.AddComponent<DynamicLabel>();
        counter.label = go.AddComponent<UILabel>();

        // The first frame shows the start value. Fifteen more frames reach the goal, with commas
        // every three digits.
        counter.SetValue(0, 1234567);
        Engine.Step();
        Assert.Equal("0", counter.label.text);
        Engine.RunFrames(15);
        Assert.Equal("1,234,567", counter.label.text);

        // Sets the text at once, with no frames. The sign goes before the grouped digits.
        counter.SetUpdateAnimationValue(-123456);
        Assert.Equal("-123,456", counter.label.text);
        counter.SetUpdateAnimationValue(0);
        Assert.Equal("0", counter.label.text);
    }

    [Fact]
    public void RaceRunsToItsResultInRankOrderAndBackToTheLobby()
    {
        // CameraFadeTo finds the fade object only by name; without it, it logs an error and never
        // sends onComplete. The object outlives scene loads, so this one serves both scene
        // changes.
        iTween.CameraFadeAdd();
        StartLobby().GetActiveMainFrame().gameObject.SendMessage("OnClickPlay");
        Engine.RunFrames(32);
        Assert.NotNull(Object.FindObjectOfType<RootGame>());
        Engine.Step();
        List<RacingDog> dogs = new List<RacingDog>();
        foreach (GameObject go in Engine.SceneObjects())
        {
            if (go.GetComponent<RacingDog>() != null)
            {
                dogs.Add(go.GetComponent<RacingDog>());
            }
        }
        Assert.Equal(7, dogs.Count);

        Transform racingCamera = Object.FindObjectOfType<RacingCamera>().transform;
        RacingDog winner = dogs.Find(dog => dog.m_DogRacingData.hno == RootData.instance.CUR_RANK_LIST[0]);
        Dictionary<int, int> goalFrame = new Dictionary<int, int>();
        FrameModalAlert alert = null;
        // The 2000-frame cap makes a race that never shows its result fail instead of hanging.
        for (int frame = 0; frame < 2000 && alert == null; frame++)
        {
            Engine.Step();
            float raceTime = Time.time - RootData.instance.m_fSimulStartTime;
            // Expected shots: the left wide shot for the first 5 s, the right one until 10 s, then
            // the winner's camera point.
            Vector3 shot = raceTime < 5 ? new Vector3(-20, 8, -20) : raceTime < 10 ? new Vector3(20, 8, -20) : winner.m_CameraPos.position;
            // Within 0.1 s of a cut the camera may still be on the old shot, so those frames are
            // not checked.
            if (System.Math.Abs(raceTime - 5) > 0.1f && System.Math.Abs(raceTime - 10) > 0.1f)
            {
                Assert.True(Vector3.Distance(shot, racingCamera.position) < 0.01f, "camera at " + racingCamera.position + " after " + raceTime + " s");
            }
            foreach (RacingDog dog in dogs)
            {
                // Keeps the first frame each dog reaches Goal or any later state.
                if (dog.m_RacingHorseState >= RacingHorseState.Goal && !goalFrame.ContainsKey(dog.m_DogRacingData.hno))
                {
                    goalFrame[dog.m_DogRacingData.hno] = frame;
                }
            }
            alert = Object.FindObjectOfType<FrameModalAlert>();
        }

        List<int> rank = RootData.instance.CUR_RANK_LIST;
        Assert.NotNull(alert);
        Assert.Equal(7, goalFrame.Count);
        Assert.Equal("RESULT", Text(alert, "Title"));
        string message = Text(alert, "Message");
        for (int i = 0; i < rank.Count; i++)
        {
            Assert.Contains((i + 1) + ". No." + rank[i] + " x", message);
            if (i > 0)
            {
                // Dogs that finish on the same frame pass, so only a later rank arriving strictly
                // earlier fails.
                Assert.True(goalFrame[rank[i - 1]] <= goalFrame[rank[i]], "No." + rank[i] + " home before No." + rank[i - 1]);
            }
        }

        alert.OnClickOK();
        Engine.RunFrames(35);
        Assert.NotNull(Object.FindObjectOfType<RootLobby>());
    }
}
