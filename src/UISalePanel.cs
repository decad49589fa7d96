using UnityEngine;
using DG.Tweening;

public class UISalePanel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    static TweenCallback buyCallback;

    public void OnBtnBuyNow()
    {
        // Coins fly from this panel toward 8 units right of the coin panel; the callback does
        // nothing.
        AnimTool.instance.CoinCollect(transform.position, CoinAndScorePanel.instance.transform.position + Vector3.right * 8f,
            5, () => { }, 10);
    }

    public void OnBtnClose()
    {
        gameObject.SetActive(false);
    }
}
