/*
 * Converts byte arrays to Base64 text and back, so binary data fits string storage.
 */
using UnityEngine;
using System;

public static class ConvertUtill
{
	public static string ByteToString(byte[] bytes)
	{
		return Convert.ToBase64String(bytes);
	}

	public static byte[] StringToByte(string str)
	{
		return Convert.FromBase64String(str);
	}
}
