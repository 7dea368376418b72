/*
 * Holds an inclusive integer range fixed at construction and returns a uniformly random value from
 * it on each Roll through UnityEngine.Random.
 */
using System;
using UnityEngine;

namespace CricketsUtilities {
	/// <summary>
	/// A Randomization Manager and Die Roller, intended to provide a clean wrapper for the standar Unity3D random calls
	/// </summary>
	public class MagicDice  {

		// Minimum and maximum values for a given roll
		private int min;
		private int max;

		/// <summary>
		/// Initializer setting up a range boundary for dice rolls
		/// </summary>
		/// <param name="minimum">Minimum Value.</param>
		/// <param name="maximum">Maximum Value.</param>
		public MagicDice(int minimum, int maximum) {
			min= minimum;
			max= maximum;
		}

		/// <summary>
		/// A Random Number Dice roll, abating the standard alebit longer Unity3D function in place
		/// </summary>
		public int Roll() {
			// The integer Random.Range excludes its upper bound, so adding one makes max
			// reachable: MagicDice(1, 6) rolls 1 through 6.
			return UnityEngine.Random.Range(min, max+1);
		}
	}
}
