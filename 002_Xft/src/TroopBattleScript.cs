using System;
using UnityEngine;

public class TroopBattleScript : BattleScript { }
