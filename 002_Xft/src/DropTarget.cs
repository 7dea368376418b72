using System;
using UnityEngine;

public class DropTarget : MonoBehaviour { }
