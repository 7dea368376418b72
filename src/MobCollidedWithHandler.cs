/// <summary>
/// Declares a predicate given a collision and the name of what it hit.
/// </summary>
public delegate bool MobCollidedWithHandler(UnityEngine.Collision collision, string collidedWith);
