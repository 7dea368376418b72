using System;
using UnityEngine;

public class MobController : MonoBehaviour { }
