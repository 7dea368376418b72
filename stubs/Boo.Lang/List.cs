// Stands in for Boo.Lang.List of the Boo runtime (Boo.Lang.dll shipped with Unity 4): Boo's list
// literal type, an ArrayList.
namespace Boo.Lang
{
	public class List : System.Collections.ArrayList
	{
		public List() { }

		/// <summary>The Boo compiler's list literal: new List(new object[] {...}, true).</summary>
		public List(object[] items, bool takeOwnership) : base(items) { }
	}
}
