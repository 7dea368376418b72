/*
 * Shows an integer in a label and rewrites the text only when the value differs from the last one
 * shown. oldValue starts at -1, so the first call writes unless its value is -1.
 */
using UnityEngine;

public class ResourceDisplayItem : MonoBehaviour
{
    public UILabel valueDisplay;
    public int currentValue;
    int oldValue = -1;
    public void setValue(int val)
    {
        this.currentValue = val;
        if (this.currentValue != this.oldValue)
        {
            this.valueDisplay.text = this.currentValue.ToString();
            this.oldValue = this.currentValue;
        }
    }

}
