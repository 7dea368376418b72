using UnityEngine;

/// <summary>
/// Put this class instead of the base UITooltip to edit visuals for
/// tooltop title text.
/// Use: In the Unity Editor ANCHOR the panel of the tooltip to 'bottom left'
/// and ONLY place components that you NEED for TOOLTIP TITLE directly into
/// the main panel. Place all components that will be part of the base
/// UITOOLTIP class inside a subpanel of the main panel (then anchor that
/// panel to 'left'.)
///
/// This will ensure this class will work!
/// </summary>
public class UITooltip_Title : UITooltip
{
    public UILabel title;
    public static float CurrentZ = -100f;

    private void OnEnable()
    {
        // Each enable resets the shared z counter to -100.
        CurrentZ = -100f;
    }

    public static void ShowTitleText(string titleText, string tooltipText = null
        , bool equalTitleWidth = false)
    {
        if (mInstance != null)
        {
            // Requires the tooltip instance to be a UITooltip_Title.
            UITooltip_Title i = mInstance as UITooltip_Title;
            // A null title clears the title and passes null to ShowText.
            if( titleText == null ) {
                i.title.text = string.Empty;
                UITooltip.ShowText(null);
            }else {

                i.title.text = titleText;

                string titlePush = string.Empty;
                if(equalTitleWidth) {
                    // To ensure proper data centering, some empty-character buffering
                    // would be needed
                    char[] buffer = new char[Mathf.RoundToInt(titleText.Length * 1.75f)];
                    for (int j = 0; j < buffer.Length; j++)
                    {
                        buffer[j] = ' ';
                    }
                    titlePush = new string(buffer);
                }
                
                UITooltip.ShowText(titlePush + "\n" + tooltipText);
            }
        }
    }

    /// <summary>
    /// "inst" moves the tooltip itself. "set" gives every child this z. "inc" adds z to each child,
    /// and any other action subtracts it.
    /// </summary>
    public static void SetZ(float z, string action)
    {
        if (mInstance != null)
        {
            if (action == "inst")
            {
                Vector3 pos = mInstance.transform.localPosition;
                pos.z = z;
                mInstance.transform.localPosition = pos;
            }
            else
            {
                int n = mInstance.transform.childCount;
                if (action == "set")
                {
                    CurrentZ = z;
                }else
                {
                    CurrentZ += (action == "inc") ? z : -z;
                }

                for (int i = 0; i < n; ++i)
                {
                    Transform t = mInstance.transform.GetChild(i);
                    Vector3 pos = t.localPosition;
                    if (action == "set")
                    {
                        pos.z = z;
                    }
                    else
                    {
                        float sign = (action == "inc") ? 1 : -1;
                        pos.z += sign * z;
                    }
                    t.localPosition = pos;
                }
            }
        }
    }
}
