/*
 * Scene and vector helpers for Unity. The Find methods query every loaded object of a component
 * type through FindObjectsOfType and then filter it, take the first, or map it to GameObjects; the
 * HardFind methods instead walk a given object's child transforms. The vector helpers edit, parse,
 * compare, combine and step Vector3 values: the ApproxSameVector overloads flatten vectors through
 * ArrayUtils.ToFloatArray into one shared per-axis check, and MoveToPoint relies on Direction. The
 * rest covers colors, angles, animations, random points, screen resolution, recursive layers and
 * reading a named property from each item in a list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace CricketsUtilities {

	/// <summary>
	/// Unity3 D utils.
	/// </summary>
	public static class Unity3DUtils {

		/// <summary>
		/// Find all GameObjects in the scene that have the given Component attached to them. Will return an
		/// empty array if nothing is found and nonNull is set to true, otherwise null.
		/// 
		/// For example, if the current scene has ScriptA attached to both GameObject A and B, and searching
		/// for the Component typeof(ScriptA) it will return [gameObject(A), gameObject(B)]
		/// </summary>
		/// <returns>Game Object Array.</returns>
		/// <param name="nonNull">If true: return an empty object if match not found, otherwise return a NULL match.</param>
		public static GameObject[] FindGameObjectsWithComponent<T>(bool nonNull= false) where T : Component {
			List<GameObject> retList= new List<GameObject>();
			// FindObjectsOfType returns only active loaded objects, and a GameObject carrying two
			// T components appears twice in the result.
			Component[] foundObjects= (Component[]) UnityEngine.Object.FindObjectsOfType(typeof(T));
			foreach(Component obj in foundObjects) {
				retList.Add(obj.gameObject);
			}

			// With nonNull set, an empty search returns a zero-length array instead of null, so
			// callers can iterate without a null test.
			if(retList.Count == 0) {
				if(nonNull) {
					return new GameObject[0];
				} else  {
					return null;
				}
			} else {
				return retList.ToArray();
			}
		}

		/// <summary>
		/// Same as the original FindGameObjectsWithComponents, but with a secondary Component check to ensure
		/// that it isn't attached.
		/// 
		/// For example, if ScriptA is present in GameObject A and B, and ScriptB is also found on A, if you
		/// search for typeof(ScriptA) and exclude the Component typeof(ScriptB), it will only return GameObject B.
		/// </summary>
		/// <returns>The game objects with component.</returns>
		public static GameObject[] FindGameObjectsWithComponent<T, S>() where T : Component where S : Component {
			List<GameObject> retList= new List<GameObject>();
			Component[] foundObjects= (Component[]) UnityEngine.Object.FindObjectsOfType(typeof(T));
			foreach(Component obj in foundObjects) {
				// GetComponent on the found component searches its own GameObject, so only objects
				// that have T and lack S are kept. Unlike the single-type overload, no match
				// always gives null.
				if(obj.GetComponent<S>() == null) {
					retList.Add(obj.gameObject);
				}
			}

			if(retList.Count == 0) {
				return null;
			} else {
				return retList.ToArray();
			}
		}

		/// <summary>
		/// Quick utility to find the first object that contains a given component
		/// </summary>
		/// <returns>Game Object</returns>
		public static GameObject FindGameObjectWithComponent<T>() where T : Component {
			List<GameObject> retList= new List<GameObject>();
			Component[] foundObjects= (Component[]) UnityEngine.Object.FindObjectsOfType(typeof(T));
			foreach(Component obj in foundObjects) {
				retList.Add(obj.gameObject);
			}
			if(retList.Count == 0) {
				return null;
			} else {
				// Which object comes first follows the order FindObjectsOfType returns, so with
				// several matches the choice should not be relied on.
				return retList[0];
			}
		}

		/// <summary>
		/// Returns the first object that has a given component
		/// </summary>
		public static T FindComponent<T>() where T : Component {
			List<T> retList= new List<T>((T[]) UnityEngine.Object.FindObjectsOfType(typeof(T)));
			if(retList.Count == 0) {
				return null;
			} else  {
				return retList[0];
			}
		}

		/// <summary>
		/// Returns the first object found that has the given component, and is located on the specified layer
		/// </summary>
		public static T FindComponent<T>(string layer) where T : Component {
			List<T> retList= new List<T>((T[]) UnityEngine.Object.FindObjectsOfType(typeof(T)));
			if(retList.Count == 0) {
				return null;
			} else  {
				for(int i= 0; i<retList.Count; i++) {
					// An unknown layer name makes NameToLayer return -1, which matches no object,
					// so the method returns null.
					if(retList[i].gameObject.layer == LayerMask.NameToLayer(layer)) {
						return retList[i];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Returns all objects that contain the given component type.
		/// </summary>
		public static T[] FindComponents<T>(bool nonNull= false) where T : Component {
			T[] retArray= null;
			// Preset so that an empty search returns a zero-length array when nonNull is true, and
			// null otherwise.
			if(nonNull)
				retArray= new T[0];
			
			List<T> retList= new List<T>((T[]) UnityEngine.Object.FindObjectsOfType(typeof(T)));
			if(retList.Count > 0) {
				retArray= retList.ToArray();
			}
			return retArray;
		}

		/// <summary>
		/// Determines if a designated GameObject has the requested component attached to it
		/// </summary>
		/// <returns><c>true</c>, if component was attached, <c>false</c> if not.</returns>
		public static bool HasComponent<T>(GameObject obj) where T : Component {
			if(obj == null) 
				return false;

			T test= obj.GetComponent<T>();
			// Unity's overloaded null test also treats a destroyed component as missing.
			if(test == null) {
				return false;
			} else {
				return true;
			}
		}

		/// <summary>
		/// Scan over a transform's immediate children in search of a GameObject with a specific name
		/// </summary>
		/// <returns>GameObject search result, null if not found</returns>
		public static GameObject GameObjectHardFind(GameObject fixedRoot, string objectName, bool deepSearch= false) {
			// Enumerating a Transform yields only its immediate children. Deep search goes depth
			// first, checking each child and then its whole subtree before the next sibling, so
			// the first hit in that order wins.
			foreach(Transform tf in fixedRoot.transform) {
				GameObject go= tf.gameObject;
				if(go.name == objectName) {
					return go;
				} else if(deepSearch && go != fixedRoot) {
					GameObject tmpGameObj= GameObjectHardFind(go, objectName, true);
					if(tmpGameObj != null) {
						return tmpGameObj;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Scan over a transform's immediate children in search of a GameObject with a component attached
		/// </summary>
		/// <returns>GameObject search result, null if not found</returns>
		public static GameObject GameObjectHardFind<T>(GameObject fixedRoot, bool deepSearch= false) where T : UnityEngine.Component {
			foreach(Transform tf in fixedRoot.transform) {
				GameObject go= tf.gameObject;

				// Same walk as the name search, but a child matches when it carries a T component.
				T comp= go.GetComponent<T>();
				if(comp != null) {
					return go;
				} else if(deepSearch && go != fixedRoot) {
					GameObject tmpGameObj= GameObjectHardFind<T>(go, true);
					if(tmpGameObj != null) {
						return tmpGameObj;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Changes a Vector3 and allows you to specify named parameters for what values change for it. This function
		/// expects a hashtable which expects a named "original" parameter holding the Vector3 to be changed (must
		/// be a Vector3 object to be accepted). The keys of X, Y, or Z will take the value in the hashtable and replace
		/// the corresponding value of the original.
		/// </summary>
		/// <returns>The modified Vector3, Vector3.zero if the original is missing</returns>
		public static Vector3 ChangeVector3(Hashtable args) {
			Vector3 retVect= Vector3.zero;
			// Keys are case-sensitive strings. "original" must hold a boxed Vector3 or the cast
			// throws InvalidCastException; when it is missing, the method logs and returns
			// Vector3.zero.
			if(args.ContainsKey("original")) {
				retVect= (Vector3) args["original"];
			} else {
				Debug.Log("Missing HashKey: original (Vector3)");
				return retVect;
			}

			if(args.ContainsKey("x")) {
				// Convert.ToSingle accepts any convertible number or numeric string, so
				// Hash("original", v, "y", 0) sets only y to 0 and keeps x and z from v.
				retVect.x= Convert.ToSingle(args["x"]);
			}

			if(args.ContainsKey("y")) {
				retVect.y= Convert.ToSingle(args["y"]);
			}

			if(args.ContainsKey("z")) {
				retVect.z= Convert.ToSingle(args["z"]);
			}

			return retVect;
		}


		/// <summary>
		/// Handles a single change of a Vector3 X/Y/Z. Takes in a string named element of "x" "y" or "z" then applies the setTo
		/// value to the requested element and returns the new Vector3
		/// </summary>
		public static Vector3 ChangeVector3(Vector3 original, string element, float setTo) {
			// The element is matched case-insensitively; any other name returns the vector
			// unchanged, since the struct was passed by value.
			switch(element.ToLower()) {
				case "x":
					original.x= setTo;
					break;
				case "y":
					original.y= setTo;
					break;
				case "z":
					original.z= setTo;
					break;
				default:
					break;
			}
			return original;
		}

		/// <summary>
		/// Parses an input string of a Vector3 and converts it into an actual Vector3 object
		/// </summary>
		public static Vector3 ParseVector3(string str) {
			Vector3 retVect= Vector3.zero;
			// Stripping parentheses and splitting on commas reads the "(1.0, 2.0, 3.0)" form that
			// Vector3.ToString writes. float.Parse skips the spaces after commas and uses the
			// invariant culture, so a period is always the decimal point. Missing components stay
			// 0 and extra ones are ignored.
			str= str.Replace("(", string.Empty).Replace(")", string.Empty);
			string[] ptns= str.Split(new char[] { ',' });

			if(ptns.Length > 0) {
				retVect.x= float.Parse(ptns[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
				if(ptns.Length > 1) {
					retVect.y= float.Parse(ptns[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
					if(ptns.Length > 2) {
						retVect.z= float.Parse(ptns[2].ToString(), System.Globalization.CultureInfo.InvariantCulture);
					}
				}
			}

			return retVect;
		}

		/// <summary>
		/// Performs a basic calculation equation based off two vectors and a opperator that apply to them. Valid
		/// calculations are:
		/// A+B: Addition
		/// A-B: Subtraction
		/// A*B: Multiply
		/// A/B: Divide
		/// A%B: Modulo
		/// </summary>
		/// <returns>The new vector after the equation has been performed</returns>
		public static Vector3 BasicCalculationsForV3(Vector3 first, Vector3 second, char opperator) {
			// Multiply, divide and modulo work per component, and a zero component in second gives
			// infinity or NaN on that axis rather than an exception. An unknown operator returns
			// Vector3.zero.
			switch(opperator) {
				case '+':
					return first + second;
				case '-':
					return first - second;
				case '*':
					return new Vector3(first.x * second.x, first.y * second.y, first.z * second.z);
				case '/':
					return new Vector3(first.x / second.x, first.y / second.y, first.z / second.z);
				case '%':
					return new Vector3(first.x % second.x, first.y % second.y, first.z % second.z);
				default:
					return Vector3.zero;
			}
		}

		/// <summary>
		/// Checks if two vectors are approximately the same, up to the values given by the maxDiff Vector. This is useful 
		/// because you can specify loosenesses by axis 
		/// </summary>
		/// <returns><c>true</c>, match was found relative to the DiffValue<c>false</c> match not found.</returns>
		/// <param name="vectA">Vect a.</param>
		/// <param name="vectB">Vect b.</param>
		/// <param name="maxDiff">Max diff.</param>
		public static bool ApproxSameVector(Vector4 vectA, Vector4 vectB, Vector4 maxDiff) {
			float[] a= ArrayUtils.ToFloatArray(vectA);
			float[] b= ArrayUtils.ToFloatArray(vectB);
			float[] c= ArrayUtils.ToFloatArray(maxDiff);
			// Flattening to floats lets all three vector sizes share one per-axis check.
			return ApproxSameVector(a, b, c);
		}

		/// <summary>
		/// Checks if two vectors are approximately the same, up to the values given by the maxDiff Vector. This is useful 
		/// because you can specify loosenesses by axis 
		/// </summary>
		/// <returns><c>true</c>, match was found relative to the DiffValue<c>false</c> match not found.</returns>
		/// <param name="vectA">Vect a.</param>
		/// <param name="vectB">Vect b.</param>
		/// <param name="maxDiff">Max diff.</param>
		public static bool ApproxSameVector(Vector3 vectA, Vector3 vectB, Vector3 maxDiff) {
			float[] a= ArrayUtils.ToFloatArray(vectA);
			float[] b= ArrayUtils.ToFloatArray(vectB);
			float[] c= ArrayUtils.ToFloatArray(maxDiff);
			return ApproxSameVector(a, b, c);
		}

		/// <summary>
		/// Checks if two vectors are approximately the same, up to the values given by the maxDiff Vector. This is useful 
		/// because you can specify loosenesses by axis 
		/// </summary>
		/// <returns><c>true</c>, match was found relative to the DiffValue<c>false</c> match not found.</returns>
		/// <param name="vectA">Vect a.</param>
		/// <param name="vectB">Vect b.</param>
		/// <param name="maxDiff">Max diff.</param>
		public static bool ApproxSameVector(Vector2 vectA, Vector2 vectB, Vector2 maxDiff) {
			float[] a= ArrayUtils.ToFloatArray(vectA);
			float[] b= ArrayUtils.ToFloatArray(vectB);
			float[] c= ArrayUtils.ToFloatArray(maxDiff);
			return ApproxSameVector(a, b, c);
		}

		/// <summary>
		/// Root function used by the vector versions above, working on floats. Enables the utility to be used for near all
		/// vector types interchangably.
		/// </summary>
		/// <returns><c>true</c>, match was found relative to the DiffValue<c>false</c> match not found.</returns>
		/// <param name="vectA">Vect a.</param>
		/// <param name="vectB">Vect b.</param>
		/// <param name="maxDiff">Max diff.</param>
		static bool ApproxSameVector(float[] vectA, float[] vectB, float[] maxDiff) {
			// The dimension count comes from maxDiff, so all three arrays must be at least that
			// long. A difference equal to the limit still passes: (1, 2, 3) against (1.05, 2, 2.9)
			// with a limit of 0.1 on each axis is true.
			int dims= maxDiff.Length;
			for(int i= 0; i<dims; i++) {
				float dif= Mathf.Abs(vectA[i] - vectB[i]);
				if(dif > maxDiff[i]) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Moves A to B per a specified distance travelled amount. Useful for movements where you don't want objects to 
		/// go faster over increased distance purely over the distance traveled amount. If you do want speeds increase
		/// over distance it is recommend you just use Vector3.MoveTowards.
		/// </summary>
		/// <returns>The to point.</returns>
		/// <param name="startPoint">The point to move from</param>
		/// <param name="endPoint">The end point to move to</param>
		/// <param name="distTravelled">The distance travelled each tick</param>
		public static Vector3 MoveToPoint(Vector3 startPoint, Vector3 endPoint, float distTravelled) {
			float totDist= Vector3.Distance(startPoint, endPoint);
			// Snaps to the end once the remaining distance is below one step. From (0,0,0) toward
			// (10,0,0) with step 3 the result is (3,0,0), and from (9,0,0) it is (10,0,0). When
			// start and end coincide and the step is positive, this also avoids normalizing a zero
			// vector.
			if(totDist < distTravelled) {
				return endPoint;
			}

			Vector3 direction= Unity3DUtils.Direction(startPoint, endPoint);
			return startPoint + (direction*distTravelled);
		}

		/// <summary>
		/// Converts a standard 8-bit color to the 0-1 range. Used to convert hex values to Unity colors generally.
		/// </summary>
		/// <returns>Color</returns>
		/// <param name="input">Input color.</param>
		public static Color Color32ToColor(Color input) {
			// Dividing the float channels by 255 maps 0 to 255 values into 0 to 1, so (255, 204,
			// 51, 255) becomes (1, 0.8, 0.2, 1). The input must already be scaled to 0 to 255,
			// even though it is a Color.
			return new Color(input.r/255, input.g/255, input.b/255, input.a/255);
		}

		/// <summary>
		/// Changes the alpha layer of a Color, a nice shortcut to abate the normal 4-line flow required.
		/// </summary>
		/// <returns>The Color with its new alpha layer.</returns>
		/// <param name="c">Input Color</param>
		/// <param name="a">Alpha Color value (in 0-1)</param>
		public static Color ChangeAlpha(Color c, float a) {
			// Color is a struct, so the caller's value is unchanged and only the returned copy has
			// the new alpha.
			Color tmp= c;
			tmp.a = a;
			return tmp;
		}

		/// <summary>
		/// Calculate the angle between two vectors, based off an original center point
		/// </summary>
		/// <returns>The angle</returns>
		public static float CalculateAngle(Vector3 centerPoint, Vector3 point1, Vector3 point2) {
			// Both vectors point from the outer points toward the center. Reversing both leaves
			// the angle unchanged, so the result is the angle at centerPoint, unsigned, in degrees
			// from 0 to 180.
			Vector3 vect1 = centerPoint - point1;
			Vector3 vect2 = centerPoint - point2;
			return Vector3.Angle(vect1, vect2);
		}

		/// <summary>
		/// Returns the direction between two vectors
		/// </summary>	
		public static Vector3 Direction(Vector3 fromPos, Vector3 toPos) {
			// Gives a unit vector; for identical points, Unity's normalized returns the zero
			// vector.
			return (toPos-fromPos).normalized;
		}

		/// <summary>
		/// Returns a list of all animation names
		/// </summary>
		public static string[] GetAnimationNames(Animation anim) {
			List<string> retList= new List<string>();
			// Enumerating an Animation yields one AnimationState per clip it holds.
			foreach(AnimationState state in anim) {
				retList.Add(state.name);
			}
			return retList.ToArray();
		}

		/// <summary>
		/// Gets the playing animation, using the requested animation object source
		/// </summary>
		public static string GetPlayingAnimation(Animation anim) {
			foreach(AnimationState state in anim) {
				// When several states play at once, the first playing one in enumeration order is
				// returned; when none play, the result is an empty string.
				if (anim.IsPlaying(state.name)) {
					return state.name;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// All Unity objects have a bounding box associated with them that represents the size of the object relative to scene axes.
		/// This function takes that bounding box and returns a random point randomly selected from within.
		/// </summary>
		/// <returns>The point in bounds.</returns>
		/// <param name="bounds">Bounds.</param>
		public static Vector3 RandomPointInBounds(Bounds bounds) {
			// Every axis is replaced with an independent uniform draw, so the starting center
			// value does not affect the result.
			Vector3 retVect= bounds.center;
			retVect.x= UnityEngine.Random.Range(bounds.min.x, bounds.max.x);
			retVect.y= UnityEngine.Random.Range(bounds.min.y, bounds.max.y);
			retVect.z= UnityEngine.Random.Range(bounds.min.z, bounds.max.z);
			return retVect;
		}

		/// <summary>
		/// Determines the closest match the monitor can display for a given resolution, using the lists of widths and
		/// heights provided. The current version only compares heights, so in AdjustResolution it is recommened that
		/// both lists are sorted big to small - matching up respectively to their partner value.
		/// </summary>
		/// <returns>The resolution.</returns>
		/// <param name="fullscreen">Fullscreen.</param>
		/// <param name="widths">Widths.</param>
		/// <param name="heights">Heights.</param>
		public static int[] AdjustResolution(bool fullscreen, int[] widths, int[] heights) {
			int wSet= Screen.currentResolution.width;
			int hSet= Screen.currentResolution.height;

			// Windowed mode needs paired, non-empty lists; mismatched or empty lists leave the
			// current resolution in place.
			if(!fullscreen && widths.Length == heights.Length && widths.Length > 0) {
				bool foundRes= false;
				for(int i= 0; i<heights.Length; i++) {
					// The test is strictly smaller: with a current height of 1080 and heights
					// {1440, 1080, 720}, 720 is chosen. With lists sorted big to small, this gives
					// the largest listed size below the screen height.
					if(hSet > heights[i]) {
						wSet= widths[i];
						hSet= heights[i];
						foundRes= true;
						break;
					}
				}
				// If no listed height is smaller, the last pair is used.
				if(!foundRes) {	// Worst case scenario
					wSet= widths[widths.Length-1];
					hSet= heights[heights.Length-1];
				}
			} else if(fullscreen) {	// If you are in full-screen mode, just set to the current screen bounds.
				wSet= Screen.currentResolution.width;
				hSet= Screen.currentResolution.height;
			}
			// Applies the choice to the screen and also returns it as {width, height}.
			Screen.SetResolution(wSet, hSet, fullscreen);
			return new int[] { wSet, hSet };
		}

		/// <summary>
		/// Given a GameObject and a Layer, this function will set the layers recursively down the heirarchy.
		/// </summary>
		/// <param name="obj">The requested GameObject set</param>
		/// <param name="newLayer">The new layer once all operations are complete</param>
		public static void SetLayerRecursively(GameObject obj, int newLayer) {
			if (null == obj) {
				return;
			}
			obj.layer = newLayer;
			// Recurses into every child, so the whole subtree under obj ends on newLayer; null
			// entries are skipped.
			foreach (Transform child_tf in obj.transform) {
				if (null == child_tf) {
					continue;
				}
				SetLayerRecursively(child_tf.gameObject, newLayer);
			}
		}

		/// <summary>
		/// Given an input vector 2, the first X value is treated as the starting minimum, and the second Y range value
		/// is treated as the starting maximum. This function returns a random value between these points.
		/// </summary>
		/// <returns>The random range.</returns>
		/// <param name="range">Range (Vector2[X,Y])</param>
		public static float RandomRange(Vector2 range) {
			// Float Range with x as the lower bound and y as the upper bound.
			return UnityEngine.Random.Range(range.x, range.y);
		}

		/// <summary>
		/// Using Reflection a very difficult task in of its own, this function returns all objects and their designated attribute found
		/// in a supplied list as containers of T, where the non-unity object is of type R.
		/// </summary>
		public static T[] GetClassAttributesFromList<T, R>(List<R> classList, string attributeName) where T : class where R : class {
			// Grab the designated class property
			Type testClass= typeof(R);

			// Get all information for a property of the name given.
			PropertyInfo getValues= testClass.GetProperty(attributeName);

			// If the property name cannot be found, return empty
			if(getValues == null) {
				// GetProperty by name finds public properties only, so a field or a non-public
				// property of that name also lands here.
				Debug.Log("Property " + attributeName + " was not found. Is it missing a getter?");
				return new T[] {};
			}

			// A List of the type you want to store the values in
			List<T> retList= new List<T>();

			// For each value found in the list
			foreach(R refObj in classList) {

				// Get the value out of the given class and object argument, then convert to the appropriate type
				object found= getValues.GetValue(refObj, null);
				// The direct cast throws InvalidCastException when the property's value is not a
				// T, while null values pass through as null. A null element of classList makes
				// GetValue throw for an instance property.
				T tFound= (T) found;

				// Save the result
				retList.Add(tFound);
			}

			// If there are no results, return empty or the resultant values found
			if(retList.Count == 0) {
				// Returns an empty array rather than null, matching the not-found case above.
				return new T[] {};
			} else {
				return retList.ToArray();
			}
		}
	}
}
