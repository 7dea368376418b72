using UnityEngine;

public class SpinCam : MonoBehaviour
{

    public Vector3 spinCam = Vector3.zero;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Any non-zero spinCam enables turning, but only its y is used.
        if (spinCam != Vector3.zero)
        {
            Quaternion compare = gameObject.transform.rotation;
            // Each frame covers 3 * deltaTime of the remaining yaw gap, about 5% at 60 fps.
            float targetAngle = Mathf.LerpAngle(compare.eulerAngles.y, spinCam.y, 3 * Time.deltaTime);
            float amount = targetAngle - compare.eulerAngles.y; // how much we have to go.
            gameObject.transform.Rotate(0f, amount, 0f);
        }
	}
}
