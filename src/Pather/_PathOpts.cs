/*
 * Path options for Pather, with None as zero and AddPoint as one.
 */
namespace Pather{
	public enum _PathOpts
	{
		None=0,
		AddPoint=1
	}
}
