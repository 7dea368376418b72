/*
 * Two public, shared lookup tables keyed by the same lowercase color names: one gives 0 to 255
 * channel values as a Vector3 with x, y, z read as red, green, blue, and the other gives six-digit
 * hex strings with no leading marker. Keys are case-sensitive, and callers can change either table
 * at runtime.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CricketsUtilities {
	public static class ColorUtils {

		/// <summary>
		/// RGB values for common colors.
		/// </summary>
		/// <remarks>
		/// Some colors are not listed below and can be looked up elsewhere, such as wikipedia's
		/// entry for common web colors (http://en.wikipedia.org/wiki/Web_colors).
		/// </remarks>
		public static Dictionary<string, Vector3> RGB_Values= new Dictionary<string, Vector3>() {
			{ "toe gold",		new Vector3(255, 204,  51) },
			{ "cyan",			new Vector3(  0, 255, 255) },
			{ "green",			new Vector3(  0, 255,   0) },
			{ "html link blue",	new Vector3(  0,   0, 255) },
			{ "html link purple",new Vector3(128,  0,  128) },
			{ "light toe gold",	new Vector3(255, 234, 151) }
		};

		/// <summary>
		/// Hexidecimal values for common colors.
		/// </summary>
		public static Dictionary<string, string> Hex_Values= new Dictionary<string, string>() {
			{ "toe gold", "FFCC33" },
			{ "cyan", "00FFFF" },
			{ "green", "00FF00" },
			{ "html link blue", "0000FF" },
			{ "html link purple", "800080" },
			{ "light toe gold", "FFEA97" }
		 };
	}
}
