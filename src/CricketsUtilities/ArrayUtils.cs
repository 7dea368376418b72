/*
 * Static helpers for arrays and lists: a first-index lookup, sums over int and bool arrays, a
 * resize to an exact length, building a List from arguments, flattening Unity vectors into float
 * arrays, and null-or-empty tests. None of them keep state; each reads its inputs and returns a
 * new value. The vector flatteners feed the per-axis comparison in Unity3DUtils.ApproxSameVector.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CricketsUtilities {
	/// <summary>
	/// Assorted Utilities that work with Arrays and Lists
	/// </summary>
	public static class ArrayUtils {

		/// <summary>
		/// Root utility method, used to find the index of a requested value
		/// </summary>
		/// <returns>The index number, or negative one if not found</returns>
		/// <param name="match">Match.</param>
		/// <param name="array">Array.</param>
		public static int Find<T>(T match, T[] array) where T : class {
			// Copies the array into a List to use its default-equality search; IndexOf gives the
			// first matching position, so with duplicates the lowest index wins and a miss gives
			// -1.
			List<T> tmpList= new List<T>(array);
			if(tmpList.Contains(match)) {
				return tmpList.IndexOf(match);
			} else {
				return -1;
			}
		}

		/// <summary>
		/// Quick shortcut to sum numbers in an integer array
		/// </summary>
		/// <returns>The int: total</returns>
		/// <param name="array">Array.</param>
		public static int Sum(int[] array) {
			int total= 0;
			for(int i= 0; i<array.Length; i++) {
				total += array[i];
			}
			return total;
		}

		/// <summary>
		/// Sum the specified array.
		/// </summary>
		/// <param name="array">Array.</param>
		public static int Sum(bool[] array) {
			int total= 0;
			for(int i= 0; i<array.Length; i++) {
				// Each true counts as one, so {true, false, true} sums to 2.
				total += array[i]? 1: 0;
			}
			return total;
		}

		/// <summary>
		/// Standard resize arrays function adds a specified number of element spaces determined by an Integer. This function on the other hand
		/// allows you to specify the final number of placeholders desired.
		/// </summary>
		/// <returns>The new array with the ending size.</returns>
		/// <param name="setSize">Set size.</param>
		/// <param name="cpyArray">Cpy array.</param>
		public static int[] ResizeArray(int setSize, int[] cpyArray) {
			// Create 2 arrays: 1 as a copied version, and 1 as the resized array.
			int[] tmpArray= new int[setSize + cpyArray.Length];
			// tmpArray has setSize spare slots beyond the copied data, so the next loop can read
			// setSize entries without running past the end; slots beyond the source stay 0.
			for(int i=0;i<cpyArray.Length;i++) {
				tmpArray[i]= cpyArray[i];
			}

			// Copy the values back that will fit into the small array
			int[] retArray= new int[setSize];
			// Takes the first setSize entries: setSize 2 on {5, 6, 7} gives {5, 6}, and setSize 5
			// on {1, 2} gives {1, 2, 0, 0, 0}.
			for(int i=0;i<retArray.Length;i++) {
				retArray[i]= tmpArray[i];
			}

			// Return the small array
			return retArray;
		}

		/// <summary>
		/// Build a list using given parameters.
		/// </summary>
		/// <returns>The list.</returns>
		/// <param name="array">Array.</param>
		public static List<T> BuildList<T>(params T[] array) where T : class {
			List<T> arrayOfStuff= new List<T>();
			for(int i= 0; i<array.Length; i++) {
				arrayOfStuff.Add(array[i]);
			}
			return arrayOfStuff;
		}

		/// <summary>
		/// Untility to quickly convert Vectors into a float array. Useful for when using an interpolation method that takes floats
		/// </summary>
		/// <returns>The vector2.</returns>
		/// <param name="value">The value in Vector2 form.</param>
		public static float[] ToFloatArray(Vector2 vect) {
			// The order is always x, y (then z, w in the wider overloads), which the per-axis
			// vector comparisons rely on.
			float[] arr= { vect.x, vect.y};
			return arr;
		}

		/// <summary>
		/// Forumla used to convert Vector3's quickly into a float arrays
		/// </summary>
		/// <returns>The vector3.</returns>
		/// <param name="value">The value in Vector3 form.</param>
		public static float[] ToFloatArray(Vector3 vect) {
			float[] arr= { vect.x, vect.y, vect.z};
			return arr;
		}

		public static float[] ToFloatArray(Vector4 vect) {
			float[] arr= { vect.x, vect.y, vect.z, vect.w};
			return arr;
		}

		/// <summary>
		/// Here Object is UnityEngine.Object; array covariance lets arrays of derived Unity types
		/// such as GameObject[] bind to this overload.
		/// </summary>
		public static bool IsNULLorEmpty(Object[] unityArray) {
			return unityArray == null || unityArray.Length == 0;
		}

		/// <summary>
		/// List&lt;T&gt; is invariant, so these list overloads accept only a List&lt;Object&gt; or
		/// List&lt;object&gt; as declared, not lists of derived types.
		/// </summary>
		public static bool IsNULLorEmpty(List<Object> unityList) {
			return unityList == null || unityList.Count == 0;
		}

		public static bool IsNULLorEmpty(object[] systemArray) {
			return systemArray == null || systemArray.Length == 0;
		}

		public static bool IsNULLorEmpty(List<object> systemList) {
			return systemList == null || systemList.Count == 0;
		}
	}
}
