/*
 * Drives the lobby scene through the test engine. One test checks the start-up state: only the
 * play frame is active among three root children, the sound manager's six sources have set
 * volumes, and a sign-in failure is logged. The other test walks the Escape key through opening,
 * cancelling, reopening, closing and confirming the quit alert.
 */
using DORTEVEL_LIB;
using UnityEngine;
using Xunit;

public class LobbyTests : TestBase
{
    static RootBase StartLobby()
    {
        Engine.LoadScene(Scene.LOBBY.ToString());
        // Runs two frames before reading the root, so the checks see the scene after its start-up
        // frames rather than straight after loading.
        Engine.RunFrames(2);
        return RootBase.GetRoot;
    }

    [Fact]
    public void LobbyHidesItsChildrenLoadsSoundsSignsInAndShowsThePlayFrame()
    {
        RootBase root = StartLobby();

        FrameBase main = root.GetActiveMainFrame();
        Assert.IsType<FrameMainPlay>(main);
        for (int i = 0; i < root.transform.childCount; i++)
        {
            GameObject child = root.transform.GetChild(i).gameObject;
            // Each child's active flag must equal whether it is the main frame, so only the play
            // frame is active.
            Assert.Equal(child == main.gameObject, child.activeSelf);
        }
        Assert.Equal(3, root.transform.childCount);

        AudioSource[] sources = BaseSingleton<MgrSound>.Instance.gameObject.GetComponents<AudioSource>();
        float[] volumes = new float[sources.Length];
        for (int i = 0; i < sources.Length; i++)
        {
            volumes[i] = sources[i].volume;
        }
        Assert.Equal(new[] { 0.1f, 0.3f, 0.5f, 0.5f, 0.9f, 0.5f }, volumes);
        Assert.Contains("failed google login", Log);
    }

    [Fact]
    public void EscapeAsksToQuitAndClosesTheTopModal()
    {
        RootBase root = StartLobby();

        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        FrameModalAlert alert = (FrameModalAlert)root.GetMostTopModal();
        Assert.Equal("Quit Game ?", alert.transform.Find("Message").GetComponent<UILabel>().text);
        alert.OnClickCancel();
        Assert.False(alert.IsActive());

        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        // Escape after a cancel reopens the same alert object, and the next Escape closes it
        // without requesting a quit.
        Assert.True(alert.IsActive());
        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.False(alert.IsActive());
        Assert.False(Engine.quitRequested);

        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        alert.OnClickOK();
        Assert.True(Engine.quitRequested);
    }
}
