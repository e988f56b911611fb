/// <summary>
/// The header every packet starts with: size (2) then protocol (2). The bare header is 4 bytes.
/// </summary>
public class CPacketHeader
{
    public ushort m_usSize;
    public ushort m_usProtocol;

    public virtual void ConvertToByte(ref byte[] packetByte, ref int iIndex)
    {
        // Bytes 0-1 are reserved for the size, which is written last.
        iIndex = 2;
        PacketIncDec.incPacket(ref packetByte, ref iIndex, m_usProtocol);

        m_usSize = (ushort)iIndex;

        int di = 0;
        PacketIncDec.incPacket(ref packetByte, ref di, m_usSize);
    }

    public virtual void ConvertToClass(ref byte[] packetByte)
    {
        int iIndex = 0;

        m_usSize = PacketIncDec.decPacket_ushort(ref packetByte, ref iIndex);
        m_usProtocol = PacketIncDec.decPacket_ushort(ref packetByte, ref iIndex);
    }
}
