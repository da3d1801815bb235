using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
public  static class Cipher {

	#region Encryption Decryption 
	/// <summary>
	/// This is plain Base64 of the UTF-8 bytes, and Decrypt reverses it.
	/// </summary>
	public static string Encrypt(string text)
	{
		// For example, "hi" becomes bytes 0x68 0x69, which encode to "aGk=".
		byte[] b = System.Text.Encoding.UTF8.GetBytes(text);
		return Convert.ToBase64String(b);
	}

	/// <summary>
	/// Decrypt the specified encrypted.
	/// </summary>
	/// <param name="encrypted">Encrypted.</param>
	public static string Decrypt(string encrypted)
	{
		// we need to convert the base64 string to bytes first
		byte[] b = Convert.FromBase64String (encrypted);
		// use the UTF-8 encoding that was used to encode the plain text string to get the string
		return System.Text.Encoding.UTF8.GetString (b);
	}
	#endregion 
}
