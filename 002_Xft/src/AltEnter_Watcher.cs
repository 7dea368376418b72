using System;
using UnityEngine;

public class AltEnter_Watcher : MonoBehaviour { }
