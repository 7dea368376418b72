/*
 * Creates a sibling object with a GUIText that shows this object's name at size 20. Each frame it
 * places the text at the viewport point, as seen by Camera.main, of a spot offset by (-5, 0, -5)
 * in world space from this object; GUIText positions use viewport coordinates.
 */
using UnityEngine;

public class BuildingLabel : MonoBehaviour
{
    GUIText gText;
    public Font font;

	// Use this for initialization
	void Start ()
    {
        GameObject labelObject = new GameObject(gameObject.name + "_Label");
        labelObject.transform.parent = gameObject.transform.parent;
        gText = labelObject.AddComponent(typeof(GUIText)) as GUIText;
        gText.text = gameObject.name;
        gText.fontSize = 20;
        gText.font = font;
	}
	
	// Update is called once per frame
	void Update ()
    {
        gText.transform.position = Camera.main.WorldToViewportPoint(gameObject.transform.position + new Vector3(-5, 0, -5));
	}
}
