/// <summary>
/// Bundles a tile value string, missile damage and the missile launch callback.
/// </summary>
public struct FireData
{
public string tileval;
public float missileDamage;
public LaunchMissileCallbackHandler callback;
};
