/*
 * Turns the object toward the assigned camera after each frame's updates.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour
{
    public Camera faceCamera;
    
    void LateUpdate()
    {
        if (faceCamera != null)
        {
            transform.LookAt(faceCamera.transform);
        }
    }
}
