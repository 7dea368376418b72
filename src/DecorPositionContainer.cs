using System;
using UnityEngine;

/// <summary>
/// Decor spots of a region container (an Inspector array of RegionContainer).
/// </summary>
[Serializable]
public class DecorPositionContainer { }
