/*
 * Encrypts strings to Base64 and back with Rijndael. The key and IV are derived the same way on
 * every call from the fixed password and salt, which is what lets DecryptString reverse the output
 * of EncryptString.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class Encryption
{
	private const string PASS = "ENCRYPTION_PASSWORD_PLACEHOLDER";

	private const string SALT_STRING = "ENCRYPTION_SALT_PLACEHOLDER";

	public static string EncryptString(string sourceString)
	{
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		byte[] key;
		byte[] iV;
		Encryption.GenerateKeyFromPassword(rijndaelManaged.KeySize, out key, rijndaelManaged.BlockSize, out iV);
		rijndaelManaged.Key = key;
		rijndaelManaged.IV = iV;
		byte[] bytes = Encoding.UTF8.GetBytes(sourceString);
		ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor();
		byte[] inArray = cryptoTransform.TransformFinalBlock(bytes, 0, bytes.Length);
		cryptoTransform.Dispose();
		return Convert.ToBase64String(inArray);
	}

	public static string DecryptString(string sourceString)
	{
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		byte[] key;
		byte[] iV;
		Encryption.GenerateKeyFromPassword(rijndaelManaged.KeySize, out key, rijndaelManaged.BlockSize, out iV);
		rijndaelManaged.Key = key;
		rijndaelManaged.IV = iV;
		// Input that is not valid Base64 throws a FormatException here.
		byte[] array = Convert.FromBase64String(sourceString);
		ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor();
		byte[] bytes = cryptoTransform.TransformFinalBlock(array, 0, array.Length);
		cryptoTransform.Dispose();
		return Encoding.UTF8.GetString(bytes);
	}

	private static void GenerateKeyFromPassword(int keySize, out byte[] key, int blockSize, out byte[] iv)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(Encryption.SALT_STRING);
		Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(Encryption.PASS, bytes);
		rfc2898DeriveBytes.IterationCount = 1000;
		// The key is taken first and the IV next from the same derivation stream. With the default
		// 256-bit key and 128-bit block this gives 32 bytes and then 16 bytes, and swapping the
		// two calls would change both values.
		key = rfc2898DeriveBytes.GetBytes(keySize / 8);
		iv = rfc2898DeriveBytes.GetBytes(blockSize / 8);
	}
}
