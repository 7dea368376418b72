using UnityEngine;

/// <summary>
/// One mob lane's spawn point. The lane manager places it on the mobs' side of the field and
/// asks it for mobs.
/// </summary>
public class LaneSpawner : MonoBehaviour
{
	public GameObject MobPrefab;

	public GameObject spawn(MobInfo mob)
	{
		if(MobPrefab == null || mob == null)
		{
			return null;
		}
		GameObject go = Instantiate(MobPrefab, transform.position, Quaternion.identity) as GameObject;
		go.name = mob.name;
		Debug.Log("Mob spawned: " + go.name);
		return go;
	}
}
