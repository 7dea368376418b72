/*
 * Billboard, self billboard or XZ, with BILLBOARD as zero.
 */
namespace Xft
{
public enum STYPE
{
	BILLBOARD=0,
	BILLBOARD_SELF,
	XZ,	
}
}
