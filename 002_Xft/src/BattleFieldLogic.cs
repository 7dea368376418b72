using System;
using UnityEngine;

public class BattleFieldLogic : MonoBehaviour
{
	public static BattleFieldLogic instance;
	public Match3TileManagerScript tilesManager;
	public QuestManager questManager;
	public MobLaneManager LaneManager;
	public BattleHUD battleHUD;
	public BattleLevel battleLevel;
	public bool isInfinityTower;
	public void PauseGame(bool pause) { throw new NotImplementedException(); }
	public void restartLevel() { throw new NotImplementedException(); }
}
