/*
 * A frame rectangle stored as unsigned 16-bit position and size fields.
 */
namespace Xft{
public struct EanFrame
{public ushort X;
	public ushort Y;
	public ushort Width;
	public ushort Height;
}
}
