/// <summary>
/// Declares an update callback that takes a float time delta.
/// </summary>
public delegate void UpdateFunction(float dTime);
