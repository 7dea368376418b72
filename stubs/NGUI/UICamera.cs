// Stands in for NGUI's UICamera (NGUI 2.x): marks a camera as the UI camera. The host delivers the
// UI's mouse and key events itself.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
