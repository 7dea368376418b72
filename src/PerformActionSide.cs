/// <summary>
/// Where an action is performed: at the tower, in the field, or mid.
/// </summary>
public enum PerformActionSide
{
	TOWER,
	FIELD,
	Mid
}
