/*
 * Builds a Hashtable from alternating key and value arguments, so Hash("x", 1, "y", 2) maps "x" to
 * 1 and "y" to 2.
 */
using UnityEngine;
using System;
using System.Collections;

namespace CricketsUtilities {
	/// <summary>
	/// Hash utilities.
	/// </summary>
	public static class HashUtils {

		/// <summary>
		/// Utility quickly setup the native unity Hashtable type
		/// </summary>
		/// <returns>The loaded HashTable.</returns>
		/// <param name="args">Key and Value Array.</param>
		public static Hashtable Hash(params object[] args) {
			Hashtable table= new Hashtable(args.Length/2);
			// An odd count leaves a key without a value, so it logs and returns null, which
			// callers must handle. A repeated key makes Hashtable.Add throw.
			if(args.Length % 2 != 0) {
				Debug.Log("Error: Invalid Hashtable input size");
				return null;
			}
			for(int i= 0; i<args.Length-1; i+= 2) {
				table.Add(args[i], args[i + 1]);
			}
			return table;
		}
	}
}
