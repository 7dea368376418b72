/*
 * Counts a timer down each frame and, when it reaches zero, either deactivates or destroys its
 * GameObject. Inspector values take effect only when initSet is ticked; otherwise SetTime arms the
 * timer.
 */
using UnityEngine;

public class TimedObjectDestruct : MonoBehaviour
{
    public float timeLeft;
    public bool deactivateOnly;
    public bool initSet = false;

    private float timeToDestroy;
    private bool deactivate;
	
	void Awake ()
    {
        // Without initSet, timeToDestroy stays 0 and Update does nothing until SetTime is called.
        if (initSet)
        {
            timeToDestroy = timeLeft;
            deactivate = deactivateOnly;
        }
	}
	
	void Update ()
    {
        if (timeToDestroy > 0)
        {
            // The timer is clamped at 0 so the equality test below matches. For example, 0.01 left
            // with a deltaTime of 0.016 becomes 0.
            timeToDestroy = Mathf.Max(timeToDestroy - Time.deltaTime, 0);

            UpdatePublic();

            if (timeToDestroy == 0)
            {                
                TimesUp();
            }
        }
	}

    private void TimesUp()
    {
        if (deactivate)
        {
            gameObject.SetActive(false);
        }
        else
        {
            GameObject.Destroy(gameObject);
        }
    }

    private void UpdatePublic()
    {
        // Copies the countdown back to the public fields so they show the live value.
        timeLeft = timeToDestroy;
        deactivateOnly = deactivate;
    }

    public void SetTime(float time, bool noDestroy = false)
    {
        timeToDestroy = time;
        deactivate = noDestroy;
    }
}
