/*
 * One entry in a cost list. setType shows a header string chosen by cost type and keeps that
 * string in resource, and setValue writes already formatted text into the value label.
 */
using UnityEngine;

public class ResourceCostIndicator : MonoBehaviour
{
    public UILabel HeaderLabel;
    public UILabel ValueLabel;
    public UISprite ItemSprite;
    public string resource;
    
    public void setType(RESOURCE_COST_TYPES rc)
    {
        // The chained assignment sets the header and resource to the same string. A type missing
        // from this switch leaves both unchanged.
        switch (rc)
        {
            case RESOURCE_COST_TYPES.FOOD:
                HeaderLabel.text = this.resource = Strings.RESOURCE_FOOD;
                break;
            case RESOURCE_COST_TYPES.TIME:
                HeaderLabel.text = this.resource = Strings.RESOURCE_TIME;
                break;
            case RESOURCE_COST_TYPES.ORE:
                HeaderLabel.text = this.resource = Strings.RESOURCE_ORE;
                break;
            case RESOURCE_COST_TYPES.COIN:
                HeaderLabel.text = this.resource = Strings.RESOURCE_COIN;
                break;
            case RESOURCE_COST_TYPES.WOOD:
                HeaderLabel.text = this.resource = Strings.RESOURCE_WOOD;
                break;
        }
    }

    public void setValue(string val)
    {
        ValueLabel.text = val;
    }
    
}
