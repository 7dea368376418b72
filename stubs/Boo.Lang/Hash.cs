// Stands in for Boo.Lang.Hash of the Boo runtime (Boo.Lang.dll shipped with Unity 4): Boo's hash
// literal type, a Hashtable.
namespace Boo.Lang
{
	public class Hash : System.Collections.Hashtable
	{
	}
}
