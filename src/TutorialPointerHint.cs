using UnityEngine;

public class TutorialPointerHint : MonoBehaviour {

    public UILabel label;
    public UISprite sprite;
    public UIPanel panel;

    private float ySin;
    private float BaseYArrow = 3.5f;



    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        // y swings between 1 and 6 (3.5 ± 2.5), once about every 1.26 s.
        ySin += Time.deltaTime * 5;
        sprite.transform.localPosition = new Vector3(0f, BaseYArrow + Mathf.Sin(ySin) * 2.5f, 0);

    }
}
