/*
 * Writes and reads values at a running byte offset in a caller-supplied buffer. Each inc method
 * copies bytes at i and advances i, and each dec method reads at i and advances the same way. A
 * packet decodes correctly only when fields are read in the order and widths they were written.
 * Numbers go through BitConverter, so they use the machine's byte order.
 */
using System;
using System.Text;

public class PacketIncDec
{
    public static void incPacket(ref byte[] p, ref int i, uint v)
    {
        byte[] t = BitConverter.GetBytes(v);
        Buffer.BlockCopy(t, 0, p, i, t.Length);
        i += 4;
    }

    public static void incPacket(ref byte[] p, ref int i, int v)
    {
        byte[] t = BitConverter.GetBytes(v);
        Buffer.BlockCopy(t, 0, p, i, t.Length);
        i += 4;
    }

    public static void incPacket(ref byte[] p, ref int i, ushort v)
    {
        byte[] t = BitConverter.GetBytes(v);
        Buffer.BlockCopy(t, 0, p, i, t.Length);
        i += 2;
    }
    public static void incPacket(ref byte[] p, ref int i, short v)
    {
        byte[] t = BitConverter.GetBytes(v);
        Buffer.BlockCopy(t, 0, p, i, t.Length);
        i += 2;
    }

    /// <summary>
    /// BitConverter turns a bool into one byte, so the offset moves by 1.
    /// </summary>
    public static void incPacket(ref byte[] p, ref int i, bool v)
    {
        byte[] t = BitConverter.GetBytes(v);
        Buffer.BlockCopy(t, 0, p, i, t.Length);
        i += 1;
    }

    /// <summary>
    /// Length-prefixed UTF-16: a 4-byte byte count, then the bytes; "ab" writes 4 and then 4 bytes,
    /// so i advances by 8.
    /// </summary>
    public static void incPacket ( ref byte[] p , ref int i , string v)
    {
        byte[] byteText = Encoding.Unicode.GetBytes(v);
        byte[] len = BitConverter.GetBytes(byteText.Length);

        Array.ConstrainedCopy(len, 0, p, i, len.Length);
        i += 4;

        Array.ConstrainedCopy(byteText, 0, p, i, byteText.Length);
        i += byteText.Length;
    }

    /// <summary>
    /// Copies only the string's ASCII bytes but always advances by DstLength, so "abc" in a 12-byte
    /// slot writes 3 bytes and skips 12, leaving the other 9 as they were.
    /// </summary>
    public static void incAncPacket(ref byte[] p, ref int i, string v , int DstLength)
    {

        byte[] t = Encoding.ASCII.GetBytes(v);

        Buffer.BlockCopy(t, 0, p, i, t.Length);
        i += DstLength;
    }

    /// <summary>
    /// DstLength counts UTF-16 characters, so the slot is DstLength * 2 bytes.
    /// </summary>
    public static void incUniPacket(ref byte[] p, ref int i, string v , int DstLength )
    {
        
        byte[] t = Encoding.Unicode.GetBytes(v);

        Buffer.BlockCopy(t, 0, p, i, t.Length);
        i += DstLength*2;
    }

    public static uint decPacket_uint(ref byte[] p, ref int i)
    {
        uint v = BitConverter.ToUInt32(p, i);
        i += 4;
        return v;
    }

    public static int decPacket_int(ref byte[] p, ref int i)
    {
        int v = BitConverter.ToInt32(p, i);
        i += 4;
        return v;
    }

    public static short decPacket_short(ref byte[] p, ref int i)
    {
        short v = BitConverter.ToInt16(p, i);
        i += 2;
        return v;
    }

    public static ushort decPacket_ushort(ref byte[] p, ref int i)
    {
        // Reading as Int16 and casting back keeps the same 16 bits, so 0xFFFF yields 65535.
        ushort v = (ushort)BitConverter.ToInt16(p, i);
        i += 2;
        return v;
    }

    public static bool decPacket_bool(ref byte[] p, ref int i)
    {
        bool v = BitConverter.ToBoolean(p, i);
        i += 1;
        return v;
    }

    /// <summary>
    /// Decodes exactly SrcLength bytes; "abc" followed by NULs returns "abc", and a slot with no
    /// NUL returns its full width.
    /// </summary>
    public static string decPacket_AncString(ref byte[] p, ref int i , int SrcLength)
    {

        string v = Encoding.ASCII.GetString(p, i, SrcLength);

        i += SrcLength;

        if (v.IndexOf('\0') == -1)
        {
            return v;
        }
        else
        {
            return v.Substring(0, v.IndexOf('\0'));
        }
    }

    public static string decPacket_UniString(ref byte[] p, ref int i , int SrcLength)
    {

        // SrcLength counts characters, so 2 * SrcLength bytes are decoded and skipped.
        string v = Encoding.Unicode.GetString(p, i, SrcLength*2);

        i += SrcLength * 2;
        if (v.IndexOf('\0') == -1)
        {
            return v;
        }
        else
        {
            return v.Substring(0, v.IndexOf('\0'));
        }
    }

}
