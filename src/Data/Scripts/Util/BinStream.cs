/*
 * Reads and writes binary values using BitConverter, so byte order follows the machine's. Each Get
 * method decodes from the front of the list and then removes the bytes it used. Consecutive calls
 * therefore read consecutive fields, and the list acts as a consumable buffer. GetBytes builds the
 * matching byte arrays for writing. Strings use a fixed byte length on both sides.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class BinStream
{
	public static bool GetBool(List<byte> _lst)
	{
		bool t;
		// BitConverter needs enough bytes from index 0 for the type and throws otherwise; the list
		// is left unchanged in that case.
		t = BitConverter.ToBoolean(_lst.ToArray(), 0);
		_lst.RemoveRange(0, 1);
		return t;
	}

	public static int GetInt32(List<byte> _lst)
	{
		Int32 t;
		t = BitConverter.ToInt32(_lst.ToArray(), 0);
		_lst.RemoveRange(0, 4);
		return t;
	}

	public static UInt32 GetUInt32(List<byte> _lst)
	{
		UInt32 t;
		t = BitConverter.ToUInt32(_lst.ToArray(), 0);
		_lst.RemoveRange(0, 4);
		return t;
	}

	public static Int16 GetInt16(List<byte> _lst)
	{
		Int16 t;
		t = BitConverter.ToInt16(_lst.ToArray(), 0);
		_lst.RemoveRange(0, 2);
		return t;
	}

	public static UInt16 GetUInt16(List<byte> _lst)
	{
		UInt16 t;
		t = BitConverter.ToUInt16(_lst.ToArray(), 0);
		_lst.RemoveRange(0, 2);
		return t;
	}

	public static Int64 GetInt64(List<byte> _lst)
	{
		Int64 t;
		t = BitConverter.ToInt64(_lst.ToArray(), 0);
		_lst.RemoveRange(0, 8);
		return t;
	}

	public static UInt64 GetUInt64(List<byte> _lst)
	{
		UInt64 t;
		t = BitConverter.ToUInt64(_lst.ToArray(), 0);
		_lst.RemoveRange(0, 8);
		return t;
	}

	public static byte GetByte(List<byte> _lst)
	{
		byte t = _lst[0];
		_lst.RemoveRange(0, 1);
		return t;
	}

	public static string GetString(List<byte> _lst, int _len)
	{
		// Reads exactly _len bytes as UTF-8, then removes NUL padding and whitespace from both
		// ends.
		string str = Encoding.UTF8.GetString(_lst.GetRange(0, _len).ToArray());
		_lst.RemoveRange(0, _len);
		return str.Trim('\0').Trim();
	}

	public static byte[] GetBytes(string s, int _len)
	{
		// Pads or cuts to exactly _len bytes: "abc" with _len 8 gives 3 text bytes followed by 5
		// zero bytes. Cutting counts bytes, not characters.
		byte[] arrByte = new byte[_len];
		byte[] t = Encoding.UTF8.GetBytes(s);
		Array.Copy(t, arrByte, Math.Min(t.Length, _len));
		return arrByte;
	}

	public static byte[] GetBytes(UInt64 t)
	{
		return BitConverter.GetBytes(t);
	}

	public static byte[] GetBytes(Int64 t)
	{
		return BitConverter.GetBytes(t);
	}

	public static byte[] GetBytes(UInt16 t)
	{
		return BitConverter.GetBytes(t);
	}

	public static byte[] GetBytes(Int16 t)
	{
		return BitConverter.GetBytes(t);
	}

	public static byte[] GetBytes(Int32 t)
	{
		return BitConverter.GetBytes(t);
	}

	public static byte[] GetBytes(UInt32 t)
	{
		return BitConverter.GetBytes(t);
	}

	public static byte[] GetBytes(bool t)
	{
		return BitConverter.GetBytes(t);
	}
}
