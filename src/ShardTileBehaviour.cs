/// <summary>
/// Declares callbacks handed a dropped loot object and a released shard object.
/// </summary>
public delegate void LootDropCallbackHandler(UnityEngine.GameObject loot);
public delegate void ShardReleased(UnityEngine.GameObject shard);
