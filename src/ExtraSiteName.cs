/// <summary>
/// Lists extra site names, with None as the zero default.
/// </summary>
public enum ExtraSiteName
{
	None=0,
	Big_Fish,
	iWin
}
