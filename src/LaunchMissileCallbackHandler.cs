/// <summary>
/// Declares a callback handed the launched missile's GameObject.
/// </summary>
public delegate void LaunchMissileCallbackHandler(UnityEngine.GameObject missle);
