/*
 * An NGUI icon for an item. setItemData takes the sprite name from ItemInfo and caches it in
 * spriteName. setDisplayState swaps between that name and its "Grey" variant with a dark tint,
 * shows the lock marker for LOCKED, and sends displayStateSet to components on the same object.
 * OnPress sends ResourceIconClicked upward, OnHover toggles the selection marker, and OnTooltip
 * builds the description text. Icons marked displayOnly lose their collider and selection marker
 * in Start.
 */
using UnityEngine;

public class ResourceIconDisplay : TOEMonoBehavior
{

    public UISprite sprite;
    public UISprite researchIndicator;
    public UISprite selectedIndicator;
    public ItemInfo itemData;
    public UILabel ItemCount;
    public bool displayOnly;
    
    private string spriteName;
    
    public UISprite IndicatorLocked;
    
    public RESOURCE_ICON_DISPLAY_STATE currentState;
    
    // Use this for initialization
    void Awake()
    {
        currentState = RESOURCE_ICON_DISPLAY_STATE.NORMAL;
        spriteName = null;
        // The sprite stays blank until setItemData supplies a name.
        sprite.spriteName = null;
        if (researchIndicator != null)
            researchIndicator.enabled = false;
    }

    void Start()
    {
        if (displayOnly)
        {
            selectedIndicator = null;
            // Without a collider the icon no longer gets mouse events, so a display-only icon
            // cannot be pressed or hovered.
            Destroy(collider);
        }
    }
	
    public void setQty(int qty)
    {
        // The count label appears only once a quantity has been set.
        if (this.ItemCount != null)
        {
            this.ItemCount.gameObject.SetActive(true);
            this.ItemCount.text = qty.ToString();
        }
    }

    public void setItemData(ItemInfo info)
    {
        itemData = info;

        string imageName = info.getSpriteName();

        // A null sprite name hides the sprite and leaves the cached spriteName as it was.
        if (imageName != null)
        {
            sprite.spriteName = imageName;
            spriteName = imageName;
            sprite.enabled = true;
        }
        else
        {
            sprite.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        Debug.Log(itemData.name);
    }

    public virtual void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            this.gameObject.SendMessageUpwards("ResourceIconClicked", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnHover(bool isOver)
    {
        // A display-only icon has no selection indicator after Start.
        if (selectedIndicator != null)
            selectedIndicator.enabled = isOver;
    }

    /// <summary>
    /// The default NONE matches no branch, so the sprite is left as it is, while the lock marker is
    /// still hidden and the message still sent.
    /// </summary>
    public void setDisplayState(RESOURCE_ICON_DISPLAY_STATE val = RESOURCE_ICON_DISPLAY_STATE.NONE)
    {
        currentState = val;

        if (val == RESOURCE_ICON_DISPLAY_STATE.LOCKED)
        {
            if (spriteName != null)
            {
                // For LOCKED and UNLOCKED the name gets "Grey" and the colour 0.25 grey, and
                // NORMAL and RESEARCHED restore the cached name at full white. With no cached
                // name, LOCKED changes nothing here.
                this.sprite.spriteName = spriteName + "Grey";
                this.sprite.color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
            }
        }
        else if (val == RESOURCE_ICON_DISPLAY_STATE.NORMAL || val == RESOURCE_ICON_DISPLAY_STATE.RESEARCHED)
        {
            this.sprite.spriteName = spriteName;
            this.sprite.color = new Color(1, 1, 1, 1);
        }
        else if (val == RESOURCE_ICON_DISPLAY_STATE.UNLOCKED)
        {
            this.sprite.spriteName = spriteName + "Grey";
            this.sprite.color = new Color(0.25f, 0.25f, 0.25f, 1.0f);
        }

        if (this.IndicatorLocked != null)
        {
            IndicatorLocked.gameObject.SetActive(val == RESOURCE_ICON_DISPLAY_STATE.LOCKED);
        }

        base.SendMessage("displayStateSet", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The quantity is parsed back from the other icon's label text, so that label must hold a
    /// plain integer. OnHover(false) at the end clears the copied highlight.
    /// </summary>
    public void DeepCopy(ResourceIconDisplay other)
    {
        setItemData(other.itemData);
        setDisplayState(other.currentState);
        if (other.ItemCount && other.ItemCount.text != string.Empty)
        {
            setQty(int.Parse(other.ItemCount.text));
        }
        OnHover(false);
    }

    void OnTooltip(bool show)
    {
        if (show)
        {
            // The text starts with a newline that separates it from the title. Spells add their
            // rune match count and gear adds its cooldown, each in gold, before the whole text is
            // wrapped at width 40.
            string desc = "\n";

            if (itemData.description != string.Empty)
            {
                desc += itemData.description;
            }

            if (itemData is SpellInfo)
            {
                SpellInfo info = (itemData as SpellInfo);
                desc += "\n\nMatches to Activate: " + Strings.HEXCOLOR_GOLD + info.runesToMatch + Strings.HEXCOLOR_WHITE;
            }
            else if (itemData is GearInfo)
            {
                GearInfo info = (itemData as GearInfo);
                // A cooldown line is added only when the cooldown is above zero.
                if (info.cooldown > 0)
                {
                    desc += "\n\nCooldown: " + Strings.HEXCOLOR_GOLD + info.cooldown + Strings.HEXCOLOR_WHITE + " seconds";
                }
            }
            desc = CricketsUtilities.StringUtils.SetTextWidth(desc, 40, false);

            UITooltip_Title.ShowTitleText(itemData.name, desc, false);
        }
        else
        {
            UITooltip_Title.ShowTitleText(null, null, false);

        }
    }




}
