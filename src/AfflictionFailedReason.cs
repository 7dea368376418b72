/// <summary>
/// Lists why an affliction fails, plus callbacks for affliction success and failure.
/// </summary>
public enum AfflictionFailedReason
{
	IDC=0,
	Missed,
	Blocked,
	Immune
}


public delegate void afflictionSuccess(MobController mob, MobAffliction aff);
public delegate void afflictionFail(MobController mob, AfflictionFailedReason reason);
