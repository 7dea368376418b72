/*
 * String helpers: Base64 round-tripping of objects through BinaryFormatter, title casing,
 * extracting text between delimiters, word wrapping to a column width, and testing a string for
 * several substrings joined by and or or. All are static and keep no state between calls.
 * SerializeToString and DeserializeString work as a pair, since each undoes the other's encoding
 * steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace CricketsUtilities {
	/// <summary>
	/// String utilities.
	/// </summary>
	public static class StringUtils {

		/// <summary>
		/// A quick utility to get the String value of an object
		/// </summary>
		/// <returns>String value of the Object.</returns>
		/// <param name="obj">Object.</param>
		public static string SerializeToString<T>(T obj) where T : class {
			MemoryStream memStream= new MemoryStream();
			BinaryFormatter binForm= new BinaryFormatter();
			// The runtime type of obj must be marked serializable, or BinaryFormatter throws a
			// SerializationException.
			binForm.Serialize(memStream, obj);
			return Convert.ToBase64String(memStream.ToArray());
		}

		/// <summary>
		/// A quick utility to get an object value from a string value
		/// </summary>
		/// <returns>The object value.</returns>
		/// <param name="s">String value.</param>
		public static T DeserializeString<T>(T type, string s) where T : class {
			MemoryStream memStream= new MemoryStream(Convert.FromBase64String(s));
			BinaryFormatter binForm= new BinaryFormatter();
			// The type argument only fixes T and is otherwise unused; "as T" yields null when the
			// stored object is of another type. Text that is not valid Base64 makes
			// FromBase64String throw a FormatException.
			T retObj= (binForm.Deserialize(memStream) as T);
			return retObj;
		}

		/// <summary>
		/// Converts an input string into a capitalized title format.
		/// </summary>
		/// <returns>The string in title format.</returns>
		/// <param name="inStr">In string.</param>
		public static string ToTitleFormat(string inStr) {
			if(inStr == null)
				return null;

			inStr= inStr.ToLower();
			string[] wordList= inStr.Split(new char[] { ' ' });
			string outStr= string.Empty;

			int wdx= 1;
			foreach(string str in wordList) {
				// Everything was lowercased first, so "the lord OF the rings" becomes "The Lord of
				// the Rings". The first word is always capitalized because wdx starts at 1.
				if((str == "a" || str == "of" || str == "the") && wdx > 1) {
					outStr += " " + str;
				} else {
					char[] ch= str.ToCharArray();
					if(ch.Length > 0)
						ch[0]= ch[0].ToString().ToUpper().ToCharArray()[0];
					// A space is added only after some text exists, so the first word gets no
					// leading space.
					if(outStr.ToCharArray().Length > 0)
						outStr += " ";
					outStr += new string(ch);
				}
				wdx++;
			}
			return outStr;
		}

		/// <summary>
		/// Finds the text between designated search indicators
		/// </summary>
		/// <returns>All search results found as a string[].</returns>
		/// <param name="searchText">The string being searched.</param>
		/// <param name="beginningText">The beginning boundary of the search.</param>
		/// <param name="endingText">The ending boundary of the search.</param>
		/// <param name="includeBoundaryText">If set to <c>true</c> include the boundary text in the search results.</param>
		public static string[] FindTextBetween(string searchText, string beginningText, string endingText, bool includeBoundaryText= false) {
			List<string> retList= new List<string>();
			int stLen= beginningText.Length;
			int enLen= endingText.Length;
			string retStr= string.Empty;
			// Each pass takes the first beginningText and the first endingText after it, records
			// the text between, then removes that whole span and searches again. "x[a]y[b]" with
			// "[" and "]" yields "a" and "b", or "[a]" and "[b]" when boundaries are included.
			while(searchText.Contains(beginningText)) {
				int sPos= searchText.IndexOf(beginningText);
				int ePos= searchText.IndexOf(endingText, sPos+stLen);
				// A start with no end after it stops the search, leaving any later starts unread.
				if(ePos < 0) {
					break;
				}
				// Moves ePos to the last character of endingText so the lengths below cover the
				// full closing marker.
				ePos += enLen-1;

				if(includeBoundaryText) {
					retStr= searchText.Substring(sPos, (ePos-sPos)+1);
				} else {
					// Handles an edge-cases that might arise into void values
					if(searchText.IndexOf(endingText, sPos+stLen)-(sPos+stLen) >= 0) {
						retStr= searchText.Substring(sPos+stLen, searchText.IndexOf(endingText, sPos+stLen)-(sPos+stLen));
					} else {
						retStr= string.Empty;
					}
				}

				searchText= searchText.Remove(sPos, (ePos-sPos)+1);
				retList.Add(retStr);
			}

			// Returns null, not an empty array, when nothing was found.
			if(retList.Count == 0) {
				return null;
			} else {
				return retList.ToArray();
			}
		}

		/// <summary>
		/// Uses simple word formatting to produce a cut-off effect on the end of word strings whenever too many characters
		/// have been written. Will return a width containing -all- the words typed in, but will not allow a larger width
		/// than what was specified. ignoreNewlines makes the method pretend that all newline and linebreak characters are
		/// just spaces.
		/// </summary>
		/// <returns>The wordwrapped string.</returns>
		/// <param name="intext">The existing text</param>
		/// <param name="charWidth">The limited wordwrap size.</param>
		public static string SetTextWidth(string intext, int charWidth, bool ignoreNewlineChars= true) {
			string outText= string.Empty;
			int intxtLen= intext.Length;
			string newLine= "\n";

			// Turns newlines into spaces and collapses double spaces, so the text becomes one
			// paragraph to rewrap.
			if(ignoreNewlineChars) {
				intext= intext.Replace(newLine, " ");
				intext= intext.Replace("  ", " ");
				intxtLen= intext.Length;
			}

			// pass counts characters on the current output line, and tmpWord holds the word being
			// read together with its trailing space.
			int pass= 0;
			string tmpWord= string.Empty;
			for(int i= 0; i<intxtLen; i++) {
				pass++;
				char ch= intext[i];
				tmpWord += ch;	// Keep track of the word so far

				// A cutoff was found (end of word acheived)
				if(ch == ' ' || ch == '\n') {
					outText += tmpWord;
					tmpWord= string.Empty;
				}

				// End of line was found, reset the string count
				if(ch == '\n') {
					pass= 0;

				// Character length exceeded, add end of line before the word so far, which starts the new line
				} else if(pass > charWidth && pass > tmpWord.Length) {
					// A break is added only when the line already holds an earlier word, so a word
					// longer than charWidth is never split. For "aa bb cc" at width 4, breaks fall
					// before "bb" and before "cc", giving "aa\nbb\ncc" after the cleanup below.
					outText += newLine;
					// The partial word moves to the new line, so the line count restarts at its
					// length.
					pass= tmpWord.Length;
				}
			}
			// What remains is a final word with no trailing space. The replace that follows
			// removes the space left in front of each inserted break.
			outText += tmpWord;	// Add whatever is left at the end.

			// Clean up any leading or blank spaces
			outText= outText.Replace(" " + newLine, newLine);

			return outText;
		}

		/// <summary>
		/// Find if a string contains an argument or a series of arguments linked by a specified opperator.
		/// </summary>
		/// <returns><c>true</c>, match was found based off the opperator value, <c>false</c> match not found.</returns>
		/// <param name="invalue">Input string.</param>
		/// <param name="opperator">Opperator, currently valid opps are '&' for and and '|' for or.</param>
		/// <param name="args">Arguments, the specified phrases to look for.</param>
		public static bool StringContains(string invalue, string opperator, params string[] args) {
			if(opperator == "&" || opperator == "|") {
				for(int i= 0; i<args.Length; i++) {
					// "&" fails on the first missing phrase and "|" succeeds on the first one
					// found; with no phrases, "&" gives true and "|" gives false. Matching is
					// case-sensitive.
					if(opperator == "&" && !invalue.Contains(args[i])) {
						return false;
					} else if(opperator == "|" && invalue.Contains(args[i])) {
						return true;
					}
				}
				return opperator == "&";
			} else {
				Debug.Log("Invalid Opperator Type");
				return false;
			}
		}
	}
}
