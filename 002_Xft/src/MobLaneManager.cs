using System;
using UnityEngine;

public class MobLaneManager : MonoBehaviour
{
	public LaneSpawner[] SpawnerScripts;
	public bool spawnMob(MobInfo mob) { throw new NotImplementedException(); }
}
