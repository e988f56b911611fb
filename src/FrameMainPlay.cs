/// <summary>
/// The lobby screen: a tap on play loads the race.
/// </summary>
public class FrameMainPlay : FrameBase
{
	public void OnClickPlay()
	{
		m_Root.AsyncLoadScene(Scene.GAME.ToString());
	}
}
