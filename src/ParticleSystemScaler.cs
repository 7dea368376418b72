using UnityEngine;

[ExecuteInEditMode]
public class ParticleSystemScaler : MonoBehaviour
{
	/// <summary>
	/// The scale to apply to the particle system. 2 means twice as big etc.
	/// Note that this is a multiplier on top of the current settings, there is no way to retreive the original settings after scaling
	/// </summary>
	public float scale = 1f;
	public bool includeChildren = false;
	
	// internal, to detect changes
    private float previousScale = 1.0f;
    private bool previousIncludeState;
	
	private void Update ()
	{
		// Changing only includeChildren rescales by scale/previousScale, which is 1, so sizes stay
		// as they are.
		if ((scale != previousScale) || (includeChildren != previousIncludeState))
		{
			UpdateSettings();
			previousIncludeState = includeChildren;
		}
	}
	
	public void UpdateSettings()
	{
		// A zero scale is not applied: sizes at zero could not be scaled back from it.
		if (scale == 0f)
		{
			return;
		}
		if (includeChildren == false)
		{
			ParticleSystem pSystem = GetComponent<ParticleSystem>();
			if (pSystem == null)
			{
				return;
			}

            pSystem.startSize  = changeScale(pSystem.startSize);
            pSystem.startSpeed = changeScale(pSystem.startSpeed); 
        }
		else
		{
			// The result includes this object's own system as well as its children's.
			ParticleSystem[] pSystemChildren = gameObject.GetComponentsInChildren<ParticleSystem>();
			if (pSystemChildren == null)
			{
				return;
			}
			
			foreach (ParticleSystem pSystem in pSystemChildren)
			{
				pSystem.startSize  = changeScale(pSystem.startSize);
                pSystem.startSpeed = changeScale(pSystem.startSpeed); 
            }
		}

        // update last value
        previousScale = scale;
	}

    /// <summary>
    /// Removes the previous factor and applies the new one. For example, size 2 at scale 3 becomes
    /// 6, and then scale 1.5 gives 6 / 3 * 1.5 = 3.
    /// </summary>
    public float changeScale(float invalue)
    {
        // undo last scale
        float newvalue = invalue / previousScale;

        // scale the value
        newvalue *= scale;

        return newvalue;
    }
}
