/*
 * Reflection helpers that look up and call a method by name on an object's runtime type, plus a
 * routine that decrypts a TextAsset's text. InvokeMember first asks HasMethod whether any method
 * of that name exists, so a missing name is skipped silently instead of throwing.
 */
using UnityEngine;

namespace CricketsUtilities {
	/// <summary>
	/// General utilities.
	/// </summary>
	public static class GeneralUtils {

		/// <summary>
		/// Determines if a member is present in a given class
		/// </summary>
		/// <param name="objectToCheck">An object of the class to check</param>
		/// <param name="methodName">The methodName.</param>
		public static bool HasMethod(object objectToCheck, string methodName) {
			 // objectToCheck must not be null, since GetType is called on it; the search covers
			 // instance and static methods of any visibility and matches on the name only,
			 // ignoring parameters.
			 var type = objectToCheck.GetType();
			 return System.Array.Exists(type.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic), m => m.Name == methodName);
		}

		/// <summary>
		/// Uses reflection to call a method of the given name on another object
		/// </summary>
		/// <param name="objectToInvoke">An object of the class to invoke</param>
		/// <param name="methodName">The method name.</param>
		public static void InvokeMember(object objectToInvoke, string methodName) {
			InvokeMember(objectToInvoke, methodName, null);
		}
		
		/// <summary>
		/// Uses reflection to call a method of the given name on another object, but this time with specified arguments
		/// </summary>
		/// <param name="objectToInvoke">An object of the class to invoke</param>
		/// <param name="methodName">The method name.</param>
		/// <param name="args">Arguments</param>
		public static void InvokeMember(object objectToInvoke, string methodName, object[] args) {
			// A name that matches nothing returns quietly, but a name that exists with parameters
			// that do not fit args still reaches Type.InvokeMember, which throws. Null args means
			// a call with no arguments.
			if(!HasMethod(objectToInvoke, methodName)) {
				return;
			}
			
			var type = objectToInvoke.GetType();
			type.InvokeMember(methodName, 
			                  System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, 
			                  null,	// Binder
			                  objectToInvoke, 
			                  args);
		}

		/// <summary>
		/// Decrypts the text of an encrypted TextAsset using AES.
		/// </summary>
		/// <returns>The file text</returns>
		/// <param name="textAsset">The encrypted text asset.</param>
		public static string DecryptFile(TextAsset textAsset) {
			// Grab the encrypted data
			string encrDat= textAsset.text;
			// The asset's text and a fixed set of settings go to AESEncryption.Decrypt, and its
			// result is returned as is; the asset must hold text produced with matching settings.
			char[] DEFKEY= "DECRYPTION_KEY_PLACEHOLDER".ToCharArray();

			// Decode it
			return Utilities.Encryption.AESEncryption.Decrypt(
				encrDat, 
				new string(DEFKEY), 
				"SALT_PLACEHOLDER", 
				"SHA1", 
				2, 
				"IV_PLACEHOLDER16", 
				256);
		}
	}
}
