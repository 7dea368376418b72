/// <summary>
/// Forwards a button click to an assignable delegate, passing the lowercased text of the button's
/// first child UILabel; nothing happens when no handler is set.
/// </summary>
public class ButtonClicked : UnityEngine.MonoBehaviour {
    public delegate void ButtonClickHandler(string buttonTxt);
    public ButtonClicked.ButtonClickHandler ButtonClickHandlerFunc;

    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }

    public void ButtonClickedHandler(UnityEngine.GameObject theUIButton) {
        // The clicked button must contain a UILabel once a handler is set, or buttonLabel.text
        // dereferences null.
        UILabel buttonLabel = theUIButton.GetComponentInChildren<UILabel>();
        if(null != ButtonClickHandlerFunc) {
            ButtonClickHandlerFunc(buttonLabel.text.ToLower());
        }
    }
}
