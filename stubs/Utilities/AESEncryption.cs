// Stands in for Utilities.Encryption.AESEncryption, an outside AES helper. By the owner's rule no
// working decoder is written: the game reads plain data files instead.
using System;

namespace Utilities.Encryption
{
	public static class AESEncryption
	{
		public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
		{
			throw new NotSupportedException("Encrypted game data is not decoded; read the plain files in Resources/Data.");
		}
	}
}
