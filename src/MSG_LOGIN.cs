// client -> Server
public class MSG_C2S_LOGIN_USER_INFO : CPacketHeader
{
    public uint m_uiVersion;
    public string m_UserID;
    public string m_UserPW;
    public MSG_C2S_LOGIN_USER_INFO()
    {
        m_usProtocol = (ushort)E_PROTOCOLDEFINE.MSG_LOGIN_INFO;
    }

    public override void ConvertToByte(ref byte[] packetByte, ref int iIndex)
    {
        // Bytes 0-1 are left free for the total size, which is known only once every field is
        // written.
        iIndex = 2;
        PacketIncDec.incPacket(ref packetByte, ref iIndex, m_usProtocol);
        PacketIncDec.incPacket ( ref packetByte , ref iIndex , m_uiVersion );
        // The ID fills a fixed 12-byte slot and the password a 10-byte slot, whatever the string
        // lengths.
        PacketIncDec.incAncPacket(ref packetByte, ref iIndex, m_UserID , 12 );
        PacketIncDec.incAncPacket(ref packetByte, ref iIndex, m_UserPW , 10);
        // For this layout the size is 2 + 2 + 4 + 12 + 10 = 30 bytes, counting the size field
        // itself.
        m_usSize = (ushort)iIndex;

        // A second index writes the size at offset 0, leaving iIndex at the end of the packet for
        // the caller.
        int di = 0;
        PacketIncDec.incPacket(ref packetByte, ref di, m_usSize);
    }
}




public class MSG_S2C_LOGIN_USER_INFO_OK : CPacketHeader
{
    public string m_Data;

    public MSG_S2C_LOGIN_USER_INFO_OK()
    {
    }
    public override void ConvertToClass(ref byte[] packetByte)
    {
        int iIndex = 0;

        m_usSize = PacketIncDec.decPacket_ushort ( ref packetByte, ref iIndex);
        m_usProtocol = PacketIncDec.decPacket_ushort ( ref packetByte , ref iIndex );
        // The payload is a 100-byte ASCII slot at offset 4, cut at its first NUL.
        m_Data = PacketIncDec.decPacket_AncString ( ref packetByte , ref iIndex , 100);
    }
}

public class MSG_S2C_LOGIN_USER_INFO_FAIL : CPacketHeader
{
    public int m_nRetCode;

    public MSG_S2C_LOGIN_USER_INFO_FAIL()
    {
    }
    public override void ConvertToClass(ref byte[] packetByte)
    {
        int iIndex = 0;

        m_usSize = PacketIncDec.decPacket_ushort ( ref packetByte, ref iIndex);
        m_usProtocol = PacketIncDec.decPacket_ushort ( ref packetByte , ref iIndex );
        // After size at 0 and protocol at 2, the int result code is read from offset 4.
        m_nRetCode = PacketIncDec.decPacket_int ( ref packetByte , ref iIndex );
    }
}
