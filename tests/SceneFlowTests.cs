/*
 * Loads the entry scene and checks its frame, camera fade and 0.9 load progress after one step. It
 * then expects the lobby root to replace the entry root within 35 frames.
 */
using UnityEngine;
using Xunit;

public class SceneFlowTests : TestBase
{
    [Fact]
    public void EntryFadesInAttachesItsFrameAndMovesOnToTheLobby()
    {
        Engine.LoadScene(Scene.ENTRY.ToString());
        Engine.Step();
        Assert.NotNull(GameObject.Find("FrameMainEntry(Clone)"));
        Assert.NotNull(GameObject.Find("iTween Camera Fade"));
        Assert.Equal(0.9f, RootData.instance.m_AsyncOperation.progress);

        Engine.RunFrames(35);
        Assert.NotNull(Object.FindObjectOfType<RootLobby>());
        Assert.Null(Object.FindObjectOfType<RootEntry>());
    }
}
