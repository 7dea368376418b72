using System;
using UnityEngine;

public class ModalPlane : MonoBehaviour { }
