using UnityEngine;

namespace CricketsUtilities {
	/// <summary>
	/// Basic utilities meant to centralize output in one location
	/// </summary>
	public static class OutUtils {

		/// <summary>
		/// Formatted output for a series of labelled values
		/// </summary>
		/// <param name="output">Pairs to read out, use Pair.pair()</param>
		public static void DataOutput(params Pair[] output) {
			string outAddon= "Data Output:";
			foreach(Pair pr in output) {
				outAddon += "\n" + pr.Text + " ";
				if(pr.Value is int[]) {
					outAddon += Arr(MathUtils.ConvertObject<int[]>(pr.Value));
				} else if(pr.Value is float[]) {
					outAddon += Arr(MathUtils.ConvertObject<float[]>(pr.Value));
				} else if(pr.Value is string[]) {
					outAddon += Arr(MathUtils.ConvertObject<string[]>(pr.Value));
				} else {
					outAddon += pr.Value;
				}
			}
			Debug.Log(outAddon + "\n");
		}

		public static void print(string format, params object[] args) {
			string res= string.Format(format, args);
			Debug.Log(res);
		}

		/// <summary>
		/// Contains common methods for viewing arrays
		/// </summary>
		/// <returns>The arr.</returns>
		/// <param name="vals">Vals.</param>
		private static string Arr(int[] vals) {
			string retStr= "{" + (vals.Length > 0 ? vals[0].ToString() : string.Empty);
			for(int i= 1; i<vals.Length; i++) {
				retStr += "," + vals[i].ToString();
			}
			retStr += "}";
			return retStr;
		}

		private static string Arr(float[] vals) {
			string retStr= "{" + (vals.Length > 0 ? vals[0].ToString() : string.Empty);
			for(int i= 1; i<vals.Length; i++) {
				retStr += "," + vals[i].ToString();
			}
			retStr += "}";
			return retStr;
		}

		private static string Arr(string[] vals) {
			string retStr= "{" + (vals.Length > 0 ? "\"" + vals[0] + "\"" : string.Empty);
			for(int i= 1; i<vals.Length; i++) {
				retStr += ",\"" + vals[i] + "\"";
			}
			retStr += "}";
			return retStr;
		}
	}
}
