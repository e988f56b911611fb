// client -> Server
public class MSG_C2S_LOGIN_CREATE : CPacketHeader
{
    public uint m_uiVersion;
    public string m_UserID;
    public string m_UserPW;

    public string m_Data;
    public MSG_C2S_LOGIN_CREATE()
    {
        m_usProtocol = (ushort)E_PROTOCOLDEFINE.MSG_LOGIN_CREATE; 
    }

    public override void ConvertToByte(ref byte[] packetByte, ref int iIndex)
    {
        // Offset 2 leaves room for the size, which is written at offset 0 after all fields.
        iIndex = 2;
        PacketIncDec.incPacket(ref packetByte, ref iIndex, m_usProtocol);
        PacketIncDec.incPacket ( ref packetByte , ref iIndex , m_uiVersion );
        PacketIncDec.incAncPacket ( ref packetByte , ref iIndex , m_UserID , 12 );
        PacketIncDec.incAncPacket ( ref packetByte , ref iIndex , m_UserPW , 10 );
        // The extra data takes a 100-byte ASCII slot after the 12-byte ID and the 10-byte
        // password.
        PacketIncDec.incAncPacket ( ref packetByte , ref iIndex , m_Data , 100 );

        // For this layout the size is 2 + 2 + 4 + 12 + 10 + 100 = 130 bytes.
        m_usSize = (ushort)iIndex;

        int di = 0;
        PacketIncDec.incPacket(ref packetByte, ref di, m_usSize);
    }
}

// Server -> client
public class MSG_S2C_LOGIN_CREATE_RESULT : CPacketHeader
{
    public int nRetCode;

    public MSG_S2C_LOGIN_CREATE_RESULT()
    {
    }
    public override void ConvertToClass(ref byte[] packetByte)
    {
        int iIndex = 0;

        m_usSize = PacketIncDec.decPacket_ushort ( ref packetByte, ref iIndex);
        m_usProtocol = PacketIncDec.decPacket_ushort ( ref packetByte , ref iIndex );
        // The reply carries only the int result code at offset 4, after size and protocol.
        nRetCode = PacketIncDec.decPacket_int ( ref packetByte , ref iIndex );
    }
}
