/*
 * A mutable holder that ties a text label to an arbitrary object value, with a static pair factory
 * as a shorter way to call the constructor.
 */
using System;
using UnityEngine;

namespace CricketsUtilities {
	/// <summary>
	/// Pair template
	/// </summary>
	public class Pair {
		// Value holders
		public string Text;
		public object Value;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="txt">Title</param>
		/// <param name="obj">Object</param>
		public Pair(string txt, object obj) {
			Text = txt;
			Value = obj;
		}

		/// <summary>
		/// Ultility functions to enable fast pair creation for DataOutput
		/// </summary>
		public static Pair pair(string txt, object obj) {
			return new Pair(txt, obj);
		}
	}
}
