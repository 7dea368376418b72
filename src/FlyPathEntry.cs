/// <summary>
/// One path of a FlyPath_Multiple.
/// </summary>
[System.Serializable]
public class FlyPathEntry
{
	public Pather.Path path;
}
