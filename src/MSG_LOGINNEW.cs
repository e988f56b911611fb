// client -> Server
public class MSG_C2S_LOGIN_GUEST_CREATE : CPacketHeader
{
    public uint uiVersion;
    public string m_Data;

    public MSG_C2S_LOGIN_GUEST_CREATE()
    {
        m_usProtocol = (ushort)E_PROTOCOLDEFINE.MSG_LOGIN_GUEST_CREATE; 
    }

    public override void ConvertToByte(ref byte[] packetByte, ref int iIndex)
    {
        // Starts after the 2-byte size slot; the size is written at offset 0 at the end.
        iIndex = 2;
        PacketIncDec.incPacket(ref packetByte, ref iIndex, m_usProtocol);
        PacketIncDec.incPacket ( ref packetByte , ref iIndex , uiVersion );
        PacketIncDec.incAncPacket ( ref packetByte , ref iIndex , m_Data , 100 );

        // For this layout the size is 2 + 2 + 4 + 100 = 108 bytes.
        m_usSize = (ushort)iIndex;

        int di = 0;
        PacketIncDec.incPacket(ref packetByte, ref di, m_usSize);
    }
}

public class MSG_S2C_LOGIN_GUEST_CREATE : CPacketHeader
{
    public int m_nRetCode;

    public string m_UserID;
    public string m_UserPW;

    public MSG_S2C_LOGIN_GUEST_CREATE()
    {
    }
    public override void ConvertToClass(ref byte[] packetByte)
    {
        int iIndex = 0;

        m_usSize = PacketIncDec.decPacket_ushort ( ref packetByte, ref iIndex);
        m_usProtocol = PacketIncDec.decPacket_ushort ( ref packetByte , ref iIndex );

        // The result code sits at offset 4, the 12-byte ID at 8 and the 10-byte password at 20, so
        // 30 bytes are read in all.
        m_nRetCode = PacketIncDec.decPacket_int ( ref packetByte , ref iIndex );

        m_UserID = PacketIncDec.decPacket_AncString ( ref packetByte , ref iIndex , 12 );
        m_UserPW = PacketIncDec.decPacket_AncString ( ref packetByte , ref iIndex , 10 );

    }
}
