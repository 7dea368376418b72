namespace Pather
{
	public class Path
	{
	}
}
