/*
 * Holds one wave's spawn state: getRandomMob hands out random mobs until mobsLeftToSpawn runs out,
 * and isWaveMobSpawnDone reports when that has happened.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WaveData 
{
	public int mobsLeftToSpawn;
	public int mobSpawnSpeedMin;
	public int mobSpawnSpeedMax;
	public float nextSpawnTime;
	public List<MobInfo> mobsToSpawn;
	// One generator for all waves: new ones made within one clock tick would repeat each other.
	private static System.Random rando = new System.Random();
	
	public WaveData ()
	{
		mobSpawnSpeedMin = 100;
		mobSpawnSpeedMax = 1000;
	}
	
	public MobInfo getRandomMob ()
	{
		MobInfo returned = null;
		
		if ((mobsLeftToSpawn > 0) && (mobsToSpawn != null) && (mobsToSpawn.Count > 0))
		{
			mobsLeftToSpawn--;
			// Picks with replacement, so the same mob can come up more than once.
			int listNum = rando.Next(0, mobsToSpawn.Count);
			returned = mobsToSpawn[listNum];
		}
			
		return returned;
	}
	
	public int getSpawnTimeRandom ()
	{
		// The upper bound is exclusive, so the defaults give values from 100 to 999.
		return rando.Next(mobSpawnSpeedMin, mobSpawnSpeedMax);
	}
	
	public bool isWaveMobSpawnDone ()
	{
		return (mobsLeftToSpawn <= 0);
	}
}
