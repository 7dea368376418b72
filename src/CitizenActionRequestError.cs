/// <summary>
/// Reasons a citizen action request can fail, with UNKNOWN as zero.
/// </summary>
public enum CitizenActionRequestError
{
	UNKNOWN=0,
	TIMEOUT,
	MINIMUM_CITIZENS
}
