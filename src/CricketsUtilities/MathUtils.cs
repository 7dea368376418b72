/*
 * Stateless numeric helpers: sign, exact-type casts, equality over arrays, nearest-value search,
 * random draws, arch point generation, linear interpolation and its inverse, and picking a random
 * index outside an exclusion set. The nearest-index methods call RoundToNearest and then locate
 * its result in the array, and Rand100 builds on Rand. Random results come from
 * UnityEngine.Random, so they share its global seed state.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CricketsUtilities {
	/// <summary>
	/// Math Utils.
	/// </summary>
	public static class MathUtils {

		/// <summary>
		/// Subset of the Unity3DUtil's Basic Calculations, which calculates for the direction of a float by provind the sign
		/// of the value.
		/// </summary>
		/// <returns>The sign of the input value <1>. Return values are -1 and 1</returns>
		/// <param name="val">The original value.</param>
		public static float FindSign(float val) {
			// Zero and NaN both give 1, since neither compares below 0.
			return val < 0 ? -1f : 1f;
		}

		/// <summary>
		/// Returns the object as type T when its runtime type is exactly T, otherwise null.
		/// </summary>
		/// <returns>The object, preserving the designated C# type.</returns>
		public static T ConvertObject<T>(object obj) where T : class {
			// Runtime types are compared exactly, so a subclass of T returns null; obj must not be
			// null because GetType is called on it.
			if(obj.GetType() != typeof(T))
				return null;
			
			return obj as T;
		}

		/// <summary>
		/// Compares multiple objects within an object array to see if they are all the same value, returns true if so,
		/// false if one or more objects are mismatching.
		/// </summary>
		/// <returns><c>true</c>, all objects queried are the same, <c>false</c> there is a mismatch among the objects.</returns>
		/// <param name="matches">Matches.</param>
		public static bool MultipleComparisons<T>(T matcher, T[] matches) where T : class {
			for(int i= 0; i<matches.Length; i++) {
				// Static object.Equals treats two nulls as equal and otherwise defers to matcher's
				// own Equals; an empty matches array returns true.
				if(!Equals(matcher, matches[i])) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Provides a value and finds the closest matching value contianed within a list.
		/// </summary>
		/// <returns>The to value provided.</returns>
		/// <param name="invalue">The original value.</param>
		/// <param name="findNearest">Comparison list of values</param>
		public static float RoundToNearest(float invalue, float[] findNearest) {
			int nxtIdx= -1;
			float dist= 1000f;
			for(int i= 0; i<findNearest.Length; i++) {
				float val= findNearest[i];
				float newNum= Mathf.Abs(val - invalue);
				// The nxtIdx == -1 test takes the first element regardless of distance, so the
				// 1000 start value never limits results. Later elements replace it only when
				// strictly closer, so ties keep the earliest. For 2.6 in {1, 3, 2.5} the distances
				// are 1.6, 0.4 and 0.1, giving 2.5.
				if(nxtIdx == -1 || newNum < dist) {
					nxtIdx= i;
					dist= newNum;
				}
			}
			// An empty search pool returns the input unchanged.
			if(nxtIdx == -1)
				return invalue;
			return findNearest[nxtIdx];
		}

		/// <summary>
		/// Unity optimized version of RoundToNearest. Unity has vectors, so I figured it would be beneficial to create a version for
		/// that class optimized for Unity.
		/// </summary>
		/// <returns>The to value provided.</returns>
		/// <param name="invalue">The original value.</param>
		/// <param name="findNearest">Comparison list of values</param>
		public static Vector3 RoundToNearest_V3(Vector3 invalue, Vector3[] findNearest) {
			int nxtIdx= -1;
			float dist= 1000f;
			for(int i= 0; i<findNearest.Length; i++) {
				Vector3 val= findNearest[i];
				// Same selection as the float version, using straight-line distance between
				// points.
				float newNum= Vector3.Distance(val, invalue);
				if(nxtIdx == -1 || newNum < dist) {
					nxtIdx= i;
					dist= newNum;
				}
			}
			if(nxtIdx == -1)
				return invalue;
			return findNearest[nxtIdx];
		}

		/// <summary>
		/// Finds the index of the nearest value (the overall index of the RoundToNearest value in the matching list).
		/// </summary>
		/// <returns>the nearest index.</returns>
		/// <param name="invalue">The test value.</param>
		/// <param name="array">The matching value search pool.</param>
		public static int FindNearestIndex(float invalue, float[] array) {
			List<float> retVect= new List<float>(array);

			float nearest= MathUtils.RoundToNearest(invalue, array);
			// IndexOf finds the first equal value, which matches the earliest-wins rule of
			// RoundToNearest even with duplicates. An empty array gives -1, because the returned
			// input is not in the empty list.
			int nxtIdx= retVect.IndexOf(nearest);
			return nxtIdx;
		}

		/// <summary>
		/// Finds the index of the nearest value (the overall index of the RoundToNearest value in the matching list).
		/// </summary>
		/// <returns>the nearest index.</returns>
		/// <param name="invalue">The test value.</param>
		/// <param name="array">The matching value search pool.</param>
		public static int FindNearestIndex(Vector3 invalue, Vector3[] array) {
			List<Vector3> retVect= new List<Vector3>(array);

			Vector3 nearest= MathUtils.RoundToNearest_V3(invalue, array);
			// Vector3.Equals compares components exactly, which works here because the nearest
			// value is an element of the array itself.
			int nxtIdx= retVect.IndexOf(nearest);
			return nxtIdx;
		}

		/// <summary>
		/// Returns a value randomized from between 0 and a specified max,
		/// </summary>
		/// <returns>The roll.</returns>
		/// <param name="max">Max.</param>
		public static int Rand(int max) {
			if(max <= 0)
				return -1;
			// The integer overload excludes max, giving 0 to max-1; a max of 0 or less returns -1,
			// which is never a valid draw.
			return UnityEngine.Random.Range(0, max);
		}

		/// <summary>
		/// Returns a value randomized from between 0 and a specified max, this time using floats
		/// </summary>
		/// <returns>The roll.</returns>
		/// <param name="max">Max.</param>
		public static float RandFloat(float max) {
			if(max <= 0f)
				return -1f;
			// The float overload can return max itself; a non-positive max gives -1.
			return UnityEngine.Random.Range(0f, max);
		}

		/// <summary>
		/// Only returns a true if a random value approachs or is true. For example, passing 25 into Rand100 will return a
		/// 25% chance of getting a true, 1 in every 4 times roughly.
		/// </summary>
		/// <returns>If a random element occured, trues are more likely to be generated the higher the number, and vice versa</returns>
		/// <param name="successChance">Success chance, a number sheerly between 0 and 100. Anything less than 0 will return false, anything greater returns true.</param>
		public static bool Rand100(int successChance) {
			if(successChance <= 0)
				return false;
			if(successChance >= 100)
				return true;
			
			// Draws 1 to 100, so successChance 25 succeeds on 25 of the 100 equally likely values.
			int val= MathUtils.Rand(100)+1;
			return (val <= successChance);
		}

		/// <summary>
		/// Build a dynamic archway between the start and end point of a given height.
		/// </summary>
		/// <returns>An Vector3 array representing the points of a given archway</returns>
		public static Vector3[] BuildArch(Vector3 sPt, Vector3 ePt, float archRadius, int steps) {
			Vector3[] pts= new Vector3[steps];
			float yBase= sPt.y;
			for (int i= 0; i<steps; i++) {
				// The ratio runs from 0 at the first point to 1 at the last; Max keeps a single
				// step from dividing by zero and places it at sPt.
				float ratio = (float)i/Mathf.Max(steps-1, 1);
				Vector3 tmpPt= Vector3.Lerp(sPt, ePt, ratio);
				// Overwrites the lerped height with a sine bump above the start height, so both
				// ends sit at sPt.y and the middle reaches sPt.y plus archRadius. With 5 steps the
				// offsets are 0, 0.71r, r, 0.71r and about 0.
				tmpPt.y= (archRadius * Mathf.Sin(ratio * Mathf.PI)) + yBase;
				pts[i]= tmpPt;
			}
			return pts;
		}

		/// <summary>
		/// Determines a percent between any two values and returns the requested reference point
		/// </summary>
		/// <returns>The perth.</returns>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Max.</param>
		/// <param name="perc">Perc.</param>
		public static float PercentBetween(float min, float max, float perc) {
			float bounds= max - min;
			float factPerc= bounds * perc;
			// Maps perc linearly into the range without clamping: min 10, max 20 and perc 0.25
			// give 12.5, while perc 1.5 gives 25.
			return factPerc + min;
		}

		/// <summary>
		/// Returns the percentage original value is between the start and the end points
		/// </summary>
		/// <returns>The complete.</returns>
		/// <param name="strt">Strt.</param>
		/// <param name="fin">Fin.</param>
		/// <param name="curr">Curr.</param>
		public static float PercentComplete(float strt, float fin, float curr) {
			float spread=fin-strt;
			float whereVal=curr-strt;
			// Inverse of PercentBetween: strt 10, fin 20 and curr 15 give 0.5. Equal strt and fin
			// divide by zero, which in float yields infinity or NaN rather than an exception.
			float percVal=whereVal/spread;
			return percVal;	
		}

		/// <summary>
		/// Returns a value intended to select an array index that was not already selected. It precludes any number already in its bank
		/// of not-selectable indexes to make sure that every selection is unique. If the number is already selected, it will iteratively 
		/// add one to each position, wrapping around if the entire array length is hit. In the extremely rare event that the entire
		/// array has been selected, it will log an error and return 0, which is a little counterintuitive so beware.
		/// </summary>
		/// <returns>The of numbers.</returns>
		/// <param name="excludedNumbers">Input an array of already selected numbers</param>
		public static int BagofNumbers(int arrayLength, params int[] excludedNumbers) {
			List<int> botReq= new List<int>();
			if(excludedNumbers != null && excludedNumbers.Length > 0) {
				botReq.AddRange(excludedNumbers);
			}

			// Counts every excluded entry, including duplicates and out-of-range values. A length
			// of zero or less always lands here, logging and returning 0.
			int xLen= botReq.Count;
			if(xLen >= arrayLength) {
				Debug.LogError("Excluded Length must be less than array length");
				return 0;
			}

			// Starts at a random index and walks forward one step at a time, wrapping at
			// arrayLength: with length 5, excluded {2, 3} and a start of 2, the result is 4.
			int attempt= UnityEngine.Random.Range(0, arrayLength);
			int rdx= attempt;

			while(botReq.Contains(attempt)) {
				attempt= (attempt+1)%arrayLength;	// Wrap if hit array length.

				// Coming back to the start means every index is excluded, so the walk ends here
				// instead of looping forever.
				if(attempt == rdx) {
					Debug.LogError("All numbers are excluded");
					return 0;
				}
			}

			return attempt;
		}
	}
}
