using System;
using UnityEngine;

public class DecorPositionContainer { }
