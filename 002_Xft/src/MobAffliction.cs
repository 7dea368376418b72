using System;
using UnityEngine;

public class MobAffliction { }
