using UnityEngine;

public class BuildingLabel : MonoBehaviour
{
    GUIText gText;
    public Font font;

	// Use this for initialization
	void Start ()
    {
        // Creates a GUIText next to this object, named after it, showing its name.
        GameObject obj = new GameObject(gameObject.name + "_Label");
        obj.transform.parent = gameObject.transform.parent;
        gText = obj.AddComponent(typeof(GUIText)) as GUIText;
        gText.text = gameObject.name;
        gText.fontSize = 20;
        gText.font = font;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 thePos = new Vector3(-5, 0, -5);
        // GUIText is placed in viewport coordinates (0 to 1), hence the projection of a point
        // offset by (-5,0,-5).
        gText.transform.position = Camera.main.WorldToViewportPoint(gameObject.transform.position + thePos);
	}
}
