/// <summary>
/// Declares a callback handed each GameObject a lane spawner produces.
/// </summary>
public delegate void LaneSpawnerCallbackHandler(UnityEngine.GameObject spawned);
