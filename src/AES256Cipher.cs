/*
 * Encrypts strings to Base64 and decrypts Base64 back to strings with AES in ECB mode and PKCS7
 * padding, keyed by the UTF-8 bytes of the key string. Any failure, including a key that is not
 * 16, 24 or 32 bytes long, is logged and returns null, so callers must check for null.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;

public class AES256Cipher
{
	public string Encrypt(string toEncrypt, string keyToken)		// 암호화
	{
		byte[] Result = null;
		try {
			byte[] key = System.Text.Encoding.UTF8.GetBytes(keyToken);			// 32 Char
			byte[] xBuff = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

			using ( RijndaelManaged aes = new RijndaelManaged() ){
				aes.Key = key;
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.PKCS7;

	            ICryptoTransform encryptor = aes.CreateEncryptor();
	            // PKCS7 always adds padding, so 5 bytes of input become one 16-byte block and
	            // exactly 16 bytes become two blocks; 16 bytes encode to 24 Base64 characters.
	            Result = encryptor.TransformFinalBlock(xBuff, 0, xBuff.Length);
			}
		}catch(Exception) {
			if( GameManager.Instance )
			{
				GameManager.Instance.DisplayErrorLog("Encrypt Error");
			}
			Debug.LogWarning("------Excpetion Encrypt-----");
			return null;
		}

		return System.Convert.ToBase64String(Result, 0, Result.Length);
	}

	public string Decrypt(string toDecrypt, string keyToken)		// 복호화
	{
		byte[] Result = null;
		try {
			byte[] key = System.Text.Encoding.UTF8.GetBytes(keyToken);			// 32 Char
			// ForceBase64String cleans the input first, so whitespace or line breaks picked up in
			// transport do not break decoding.
			byte[] xBuff = System.Convert.FromBase64String(ForceBase64String(toDecrypt));

			using ( RijndaelManaged aes = new RijndaelManaged() ) {
				aes.Key = key;
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.PKCS7;

	            ICryptoTransform decrypt = aes.CreateDecryptor();
	            Result = decrypt.TransformFinalBlock(xBuff, 0, xBuff.Length);
			}
		}catch( Exception e ) {
			if( GameManager.Instance )
			{
				GameManager.Instance.DisplayErrorLog("Decrypt Error - Text: " + toDecrypt);
			}
			Debug.LogError(e.Message);
			return null;
		}

		return System.Text.Encoding.UTF8.GetString(Result);
	}

	public string DecryptForTable(string toDecrypt, string keyToken)
	{
		byte[] Result = null;
		try {
			byte[] key = System.Text.Encoding.UTF8.GetBytes(keyToken);			// 32 Char
			byte[] xBuff = System.Convert.FromBase64String(ForceBase64String(toDecrypt));

			using ( RijndaelManaged aes = new RijndaelManaged() ) {
				aes.Key = key;
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.PKCS7;

	            ICryptoTransform decrypt = aes.CreateDecryptor();
	            Result = decrypt.TransformFinalBlock(xBuff, 0, xBuff.Length);
			}
		}catch( Exception e ) {
			if( GameManager.Instance )
			{
				GameManager.Instance.DisplayErrorLog("DecryptForTable Error - Text: " + toDecrypt);
			}
			Debug.LogError(e.Message);
			return null;
		}

		return System.Text.Encoding.UTF8.GetString(Result);
	}


	public string ForceBase64String(string data)
	{
		// Drops every character outside the Base64 alphabet, then pads with '=' to a multiple of
		// 4: "QUJD\nRA" becomes "QUJDRA", which has length 6 and is padded to 8 as "QUJDRA==". A
		// remainder of 1 yields three '=' signs, which Convert.FromBase64String rejects, so
		// decryption then returns null.
		data = Regex.Replace(data, "[^0-9a-zA-Z=+/]", string.Empty);
		int nLen = data.Length;
		if ( (nLen % 4) > 0 )
		{
			data = data.PadRight(nLen + 4 - (nLen % 4), '=');
		}
		return data;
	}

	
	public bool IsBase64String(string data)
	{
		data = data.Trim();
		// Unlike ForceBase64String, this only checks and never repairs: a trimmed empty string
		// passes, and a null argument throws from Trim.
		return( data.Length % 4 == 0 &&
		       Regex.IsMatch(data, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None));
	}
}//class AES256Cipher
