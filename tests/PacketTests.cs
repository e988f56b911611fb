/*
 * Checks the byte layout of login packets. The helpers build expected bytes: a four-byte header,
 * then zero-padded ASCII fields of fixed width. The header holds a little-endian 16-bit size, a
 * one-byte protocol and a zero byte. Encode serialises a client packet and checks that the written
 * length equals its declared size. Decode feeds concatenated parts to a server packet and checks
 * that the declared size matches the input length.
 */
using System;
using System.Linq;
using System.Text;
using Xunit;

public class PacketTests : TestBase
{
    static byte[] Field(string text, int width)
    {
        byte[] field = new byte[width];
        // Text shorter than the width leaves trailing zero bytes, and text longer than the width
        // makes CopyTo throw.
        Encoding.ASCII.GetBytes(text).CopyTo(field, 0);
        return field;
    }

    static byte[] Header(int size, E_PROTOCOLDEFINE protocol)
    {
        // Size 130 gives the bytes 130, 0, and the protocol is cut to its low byte.
        return new byte[] { (byte)size, (byte)(size >> 8), (byte)protocol, 0 };
    }

    static byte[] Encode(CPacketHeader packet)
    {
        // 256 bytes covers the largest packet here, which is 130 bytes, and only the written
        // prefix is returned.
        byte[] buffer = new byte[256];
        int index = 0;
        packet.ConvertToByte(ref buffer, ref index);
        Assert.Equal(index, packet.m_usSize);
        return buffer.Take(index).ToArray();
    }

    static byte[] Decode(CPacketHeader packet, params byte[][] parts)
    {
        byte[] bytes = parts.SelectMany(p => p).ToArray();
        packet.ConvertToClass(ref bytes);
        Assert.Equal(bytes.Length, packet.m_usSize);
        return bytes;
    }

    [Fact]
    public void ClientPacketsWriteSizeProtocolAndFixedWidthFields()
    {
        byte[] version = { 4, 3, 2, 1 };
        // 30 = 4 header + 4 version + 12 id + 10 password, and the version 0x01020304 is written
        // low byte first as 4, 3, 2, 1.
        Assert.Equal(Header(30, E_PROTOCOLDEFINE.MSG_LOGIN_INFO).Concat(version).Concat(Field("user01", 12)).Concat(Field("pw", 10)),
            Encode(new MSG_C2S_LOGIN_USER_INFO { m_uiVersion = 0x01020304, m_UserID = "user01", m_UserPW = "pw" }));
        // A 12-character id fills its field with no zero byte left, and 130 = 4 + 4 + 12 + 10 +
        // 100.
        Assert.Equal(Header(130, E_PROTOCOLDEFINE.MSG_LOGIN_CREATE).Concat(version).Concat(Field("abcdefghijkl", 12))
                .Concat(Field("secret", 10)).Concat(Field("device-token", 100)),
            Encode(new MSG_C2S_LOGIN_CREATE { m_uiVersion = 0x01020304, m_UserID = "abcdefghijkl", m_UserPW = "secret", m_Data = "device-token" }));
        Assert.Equal(Header(108, E_PROTOCOLDEFINE.MSG_LOGIN_GUEST_CREATE).Concat(version).Concat(Field("guest", 100)),
            Encode(new MSG_C2S_LOGIN_GUEST_CREATE { uiVersion = 0x01020304, m_Data = "guest" }));
        // A packet with no body is only the header, size 4.
        Assert.Equal(Header(4, E_PROTOCOLDEFINE.MSG_TEST), Encode(new MSG_C2S_TEST()));
    }

    [Fact]
    public void ServerPacketsReadTheirFieldsFromBytes()
    {
        MSG_S2C_LOGIN_USER_INFO_OK ok = new MSG_S2C_LOGIN_USER_INFO_OK();
        // The field is read up to the first zero byte, so the text after it is ignored.
        Decode(ok, Header(104, E_PROTOCOLDEFINE.MSG_LOGIN_INFO), Field("welcome\0stale", 100));
        Assert.Equal(E_PROTOCOLDEFINE.MSG_LOGIN_INFO, (E_PROTOCOLDEFINE)ok.m_usProtocol);
        Assert.Equal("welcome", ok.m_Data);

        MSG_S2C_LOGIN_USER_INFO_FAIL fail = new MSG_S2C_LOGIN_USER_INFO_FAIL();
        Decode(fail, Header(8, E_PROTOCOLDEFINE.MSG_LOGIN_INFO), BitConverter.GetBytes(-3));
        Assert.Equal(-3, fail.m_nRetCode);

        MSG_S2C_LOGIN_CREATE_RESULT created = new MSG_S2C_LOGIN_CREATE_RESULT();
        // 70000 does not fit in 16 bits, so this shows the result code is read as a full 32-bit
        // integer.
        Decode(created, Header(8, E_PROTOCOLDEFINE.MSG_LOGIN_CREATE), BitConverter.GetBytes(70000));
        Assert.Equal(E_PROTOCOLDEFINE.MSG_LOGIN_CREATE, (E_PROTOCOLDEFINE)created.m_usProtocol);
        Assert.Equal(70000, created.nRetCode);

        MSG_S2C_LOGIN_GUEST_CREATE guest = new MSG_S2C_LOGIN_GUEST_CREATE();
        Decode(guest, Header(30, E_PROTOCOLDEFINE.MSG_LOGIN_GUEST_CREATE), BitConverter.GetBytes(1),
            Field("guest123", 12), Field("abcdefghij", 10));
        Assert.Equal(1, guest.m_nRetCode);
        Assert.Equal("guest123", guest.m_UserID);
        Assert.Equal("abcdefghij", guest.m_UserPW);

        // The server test packet is created by type name through reflection, and its field ss is
        // read the same way.
        CPacketHeader test = (CPacketHeader)Activator.CreateInstance(typeof(CPacketHeader).Assembly.GetType("MSG_S2C_TEST"));
        Decode(test, Header(14, E_PROTOCOLDEFINE.MSG_TEST), Field("ping012345", 10));
        Assert.Equal(E_PROTOCOLDEFINE.MSG_TEST, (E_PROTOCOLDEFINE)test.m_usProtocol);
        Assert.Equal("ping012345", test.GetType().GetField("ss").GetValue(test));
    }
}
