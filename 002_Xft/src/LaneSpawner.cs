using System;
using UnityEngine;

public class LaneSpawner : MonoBehaviour { }
