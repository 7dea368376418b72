/*
 * Keeps one checkbox in a group selected and can apply the quality level named by that checkbox.
 * ButtonClicked moves the selection to a clicked button, and SetSelected checks buttons by name.
 * While either method changes checkbox states, the updating flag makes ButtonClicked return at
 * once.
 */
using UnityEngine;

public class RadioButtons : TOEMonoBehavior {
    public bool liveChanges; // Tells if radio buttons can change settings live.
    [HideInInspector]
    public UICheckbox selectedButton;
    public UICheckbox[] buttons;
    private bool updating;

    public void ButtonClicked(GameObject buttonObj) {
        if (updating || selectedButton.gameObject == buttonObj) {
            return;
        }
        updating = true;

        // The old button is unchecked before the scan, so the first checked button found becomes
        // the selection. If none is checked, selectedButton stays the old, now unchecked button.
        selectedButton.isChecked = false;
        for (int i = 0; i < buttons.Length; i++) {
            if (buttons[i].isChecked) {
                selectedButton = buttons[i];
                break;
            }
        }

        // Change quality settings.
        if (liveChanges) {
            // For example, an object named "HighCheckbox" gives "High", which must exactly equal
            // an entry in QualitySettings.names. With no match, quality is left unchanged.
            string qualityLevel = selectedButton.gameObject.name.Replace("Checkbox", string.Empty);
            string[] names = QualitySettings.names;
            for (int i = 0; i < names.Length; i++) {
                if (names[i] == qualityLevel) {
                    QualitySettings.SetQualityLevel(i);
                    break;
                }
            }
        }

        updating = false;
    }

    // Accepts a value from QualityManager.GraphicsQuaity.ToString().
    public void SetSelected(string selection)
    {
        updating = true;
        selection = selection.ToLower();
        for (int i = 0; i < buttons.Length; i++) {
            UICheckbox button = buttons[i];
            string buttonSelection = button.gameObject.name.ToLower();
            // This is a lowercase substring match, so "good" checks "GoodCheckbox". If several
            // names match, all are checked and the last one becomes selectedButton.
            button.isChecked = buttonSelection.Contains(selection);
            if (button.isChecked) {
                selectedButton = button;
            }
        }
        updating = false;
    }
}
