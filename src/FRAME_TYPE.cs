/// <summary>
/// The kind FrameBase.GetType derives from a frame name's Main or Sub prefix, with Modal otherwise.
/// </summary>
public enum FRAME_TYPE
{
    Main,
    Sub,
    Modal,
}
