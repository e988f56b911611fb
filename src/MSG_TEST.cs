/// <summary>
/// Pairs a test request that only sets its protocol id with a reply that is decoded as size,
/// protocol and a 10-byte ASCII string.
/// </summary>
public class MSG_C2S_TEST : CPacketHeader
{
    public MSG_C2S_TEST()
    {
        m_usProtocol = (ushort)(E_PROTOCOLDEFINE.MSG_TEST);
    }
}

class MSG_S2C_TEST : CPacketHeader
{
    public string ss;

    public MSG_S2C_TEST()
    {
    }
    public override void ConvertToClass(ref byte[] packetByte)
    {
        int index = 0;

        m_usSize = PacketIncDec.decPacket_ushort ( ref packetByte , ref index );
        m_usProtocol = PacketIncDec.decPacket_ushort ( ref packetByte , ref index );
        // Reads offsets 4 to 13 and keeps the text before the first NUL.
        ss = PacketIncDec.decPacket_AncString(ref packetByte, ref index, 10);

    }
}
