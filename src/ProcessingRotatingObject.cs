/*
 * Spins its transform each frame while isPlaying is true. normalAxis gives degrees per second
 * about each local axis, so (0, 90, 0) makes a quarter turn per second about y.
 */
using UnityEngine;

public class ProcessingRotatingObject : MonoBehaviour
{
    public Vector3 normalAxis;

    bool spinning;

    public bool isPlaying
    {
        get
        {
            return spinning;
        }

        set
        {
            spinning = value;
        }
    }

    
    // Update is called once per frame
	void Update ()
    {
        if (spinning)
        {
            transform.Rotate(normalAxis * Time.deltaTime);
        }
	}
}
