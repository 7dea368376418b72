/*
 * Match3 compression modes, with PASSTHROUGH as zero and BLOCK as one.
 */
namespace Match3
{
	public enum COMPRESS_MODE
	{
		PASSTHROUGH=0,
		BLOCK
	};
}
