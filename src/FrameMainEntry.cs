/// <summary>
/// The entry screen: on entering it loads the lobby.
/// </summary>
public class FrameMainEntry : FrameBase
{
	public override void OnEnter()
	{
		base.OnEnter();
		m_Root.AsyncLoadScene(Scene.LOBBY.ToString());
	}
}
