/*
 * Tests whether a regular expression matches anywhere in a string.
 */
using System.Text.RegularExpressions;

namespace CricketsUtilities {
	/// <summary>
	/// A handful of functions and utilities to allow proper Regex Considerations and checks
	/// </summary>
	public static class RegexUtils {

		/// <summary>
		/// Determines if a given text can be matched with a pattern
		/// </summary>
		/// <param name="text">The text you are looking for</param>
		/// <param name="pattern">The matching pattern</param>
		/// <returns>Whether or not the text contained the matching pattern</returns>
		public static bool isMatch(string text, string pattern) {
			// A new Regex is built on each call. The match is unanchored, so "b" matches "abc",
			// and an invalid pattern throws ArgumentException.
			Regex rx= new Regex(pattern);
			Match m= rx.Match(text);
			return m.Success;
		}
	}
}
