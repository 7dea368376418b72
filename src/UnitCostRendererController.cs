/*
 * Shows one cost as a resource icon and a number, taking its sprite and label from the object's
 * children.
 */
using UnityEngine;

public class UnitCostRendererController : MonoBehaviour
{
    private UISprite sprite;
    private UILabel label;

    // Use this for initialization
    void Start()
    {
        if (sprite == null || label == null)
        {
            init();
        }
    }

    private void init()
    {
        sprite = this.gameObject.GetComponentInChildren<UISprite>();
        label = this.gameObject.GetComponentInChildren<UILabel>();
    }

    public void setData(int value, string type)
    {
        // setData may run before Start, so the children are looked up here if they are still
        // missing.
        if (sprite == null || label == null)
        {
            init();
        }

        if (type == "coin")
        {
            sprite.spriteName = "ResourceIconBasicTriad";
        }
        else if (type == "ore")
        {
            sprite.spriteName = "ResourceIconBasicOre";
        }
        else if (type == "wood")
        {
            sprite.spriteName = "ResourceIconBasicWood";
        }
        else if (type == "population")
        {
            sprite.spriteName = "ResourceIconBasicPopulation";
        }
        else if (type == "food")
        {
            sprite.spriteName = "ResourceIconBasicFood";
        }

        // An unknown type leaves the sprite as it was, and only the number changes.
        label.text = value.ToString();

    }


    // Update is called once per frame
    void Update()
    {
    }
}
