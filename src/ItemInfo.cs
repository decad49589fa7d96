/*
 * Describes one reward entry, an item kind and an amount, that can be added to the player's
 * GameData totals. ItemInfo is a scene component that also labels itself, and ItemDate carries the
 * same two values outside the scene, copied from an ItemInfo, with the same granting logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfo : MonoBehaviour
{
    /// <summary>
    /// Amount added per grant; Buy in CoinInformation grants each child once per call.
    /// </summary>
    public int count = 0;
    public ItemName itemName = ItemName.IN_NONE;

    private Text showText;
    public Sprite showImage;

    // Use this for initialization
    void Start()
    {
        // IN_NONE entries keep their existing label and image.
        if (itemName == ItemName.IN_NONE)
        {
            Debug.Log(" 物品为 空， 关闭这个对象的显示");
            return;
        }

        showText = GetComponentInChildren<Text>();

        Image t_image = GetComponent<Image>();

        if (showImage != null && t_image != null)
            t_image.sprite = showImage;

        if (showText != null)
        {
            string t_str = count.ToString();

            // Coins show the bare amount, other items a prefix, e.g. 3 becomes X3.
            if (itemName != ItemName.IN_COIN) t_str = "X" + t_str;

            showText.text = t_str;
        }
    }

    public void GetItemToKnapsack() 
    {
        // IN_NONE falls to default and grants nothing.
        switch (itemName)
        {
            case ItemName.IN_COIN:
                GameData.instance.Coin += count;
                break;
            case ItemName.IN_RANK:
                GameData.instance.RandomRangeTip += count;
                break;
            case ItemName.IN_CHOOSE:
                GameData.instance.ChooseTip += count;
                break;
            case ItemName.IN_BULB:
                GameData.instance.BulbTip += count;
                break;
            default:
                break;
        }
    }
}

public class ItemDate 
{ 
    public ItemName itemName;
    public int count = 0;

    public ItemDate() { }

    /// <summary>
    /// Copies name and count, so later changes to the ItemInfo don't affect this object.
    /// </summary>
    public ItemDate(ItemInfo _info)
    {
        itemName = _info.itemName;
        count = _info.count;
    }
    public void GetItemToKnapsack()
    {
        switch (itemName)
        {
            case ItemName.IN_COIN:
                GameData.instance.Coin += count;
                break;
            case ItemName.IN_RANK:
                GameData.instance.RandomRangeTip += count;
                break;
            case ItemName.IN_CHOOSE:
                GameData.instance.ChooseTip += count;
                break;
            case ItemName.IN_BULB:
                GameData.instance.BulbTip += count;
                break;
            default:
                break;
        }
    }
}
