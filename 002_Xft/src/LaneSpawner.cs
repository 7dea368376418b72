using UnityEngine;

/// <summary>
/// One mob lane's spawn point. The lane manager places it on the mobs' side of the field and
/// asks it for mobs; spawnedCallback hears of each one.
/// </summary>
public class LaneSpawner : MonoBehaviour
{
	public GameObject MobPrefab;
	public LaneSpawnerCallbackHandler spawnedCallback;

	public GameObject spawn(MobInfo mob)
	{
		if(MobPrefab == null || mob == null)
		{
			return null;
		}
		GameObject go = Instantiate(MobPrefab, transform.position, Quaternion.identity) as GameObject;
		go.name = mob.name;
		if(spawnedCallback != null)
		{
			spawnedCallback(go);
		}
		return go;
	}
}
