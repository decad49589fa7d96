/*
 * Turns a shop button into a purchase request for one store product, and adds the contents of its
 * child ItemInfo entries to the player's totals when Buy is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinInformation : MonoBehaviour {

    public ProductId btnProductType;

    public GameObject adsObj;
    
    public Text moreText;
    public Text price;

    ItemInfo[] allItems;

    void Start()
    {
        // Cached once in Start; Buy grants the items of each of these children.
        allItems = GetComponentsInChildren<ItemInfo>();
        Button btn = GetComponent<Button>();
        if (btn != null)
            btn.onClick.AddListener(OnBtnChickFileShoppingCar);
    }

    public void OnBtnChickFileShoppingCar()
    {
        IAPManager.instance.BuyProducts(btnProductType);
    }

    public void Buy()
    {
        for (int i = 0; i < allItems.Length; i++)
        {
            allItems[i].GetItemToKnapsack();
        }
    }
}
