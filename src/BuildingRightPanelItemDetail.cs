/// <summary>
/// Shows details of a clicked resource icon in a panel that slides in from the left. Start blanks
/// every field and parks the panel 290 units left of its scene position. ResourceIconClicked fills
/// the name, description and large icon, moves the selector over the icon and sets showSlideOut.
/// Update then slides the panel right at 1000 units per second until it reaches its original x.
/// </summary>
public class BuildingRightPanelItemDetail : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform slideOutPanel;
    public ResourceIconDisplay bigDisplayItem;
    public UILabel itemName;
    public UILabel itemDesc;
    public UISprite selectorItem;
    private float slideOutStartX;
    private bool showSlideOut;

    // Use this for initialization
    private void Start() {
        bigDisplayItem.sprite.enabled = false;
        itemDesc.text = string.Empty;
        itemName.text = string.Empty;
        selectorItem.enabled = false;
        showSlideOut = false;
        slideOutStartX = slideOutPanel.localPosition.x;
        // y and z are forced to 5 and 1 here and during every slide step.
        slideOutPanel.localPosition = new UnityEngine.Vector3(slideOutStartX - 290,5f,1f);
    }

    // Update is called once per frame
    private void Update() {
        if(showSlideOut) {
            float xval = slideOutPanel.localPosition.x;
            if(xval < slideOutStartX) {
                // At 60 fps this is about 16.7 units per frame, about 18 frames to cover 290.
                xval += 1000 * UnityEngine.Time.deltaTime;
                slideOutPanel.localPosition = new UnityEngine.Vector3(xval,5f,1f);
            } else {
                // Clamps the overshoot from the last step. Later clicks leave the panel where it
                // is, since it is already at its start x.
                slideOutPanel.localPosition = new UnityEngine.Vector3(slideOutStartX,5f,1f);
                showSlideOut = false;
            }
        }
    }

    public void ResourceIconClicked(ResourceIconDisplay icon) {
        ItemInfo info = icon.itemData;
        showSlideOut = true;
        selectorItem.enabled = true;
        UnityEngine.Transform trans = icon.transform;
        selectorItem.transform.position = new UnityEngine.Vector3(trans.position.x,trans.position.y,trans.position.z);
        bigDisplayItem.sprite.enabled = true;
        bigDisplayItem.setItemData(info);
        itemName.text = icon.itemData.name;
        itemDesc.text = icon.itemData.description;
    }
}
