using System;
using UnityEngine;

public class BattleQuestInfo : InfoBase { }
