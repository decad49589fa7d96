/*
 * Shows one chapter group's icon as locked or unlocked and hands out that group's one-time bonus.
 * GetBounsAndUnlock does the unlock: it reveals the icon's parent, hides the lock and the bonus
 * container, and starts ChapterManager's coroutine that loads the minimap into the icon image. For
 * any group but index 0, the first unlock also copies the ItemInfo children of BonusObj into
 * itemDate. It then plays a coin animation whose callback moves each item to the knapsack. A
 * PlayerPrefs flag per group index keeps later unlocks from granting the bonus again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GroupIcons : MonoBehaviour
{
    public enum BonusModel
    {
        BM_NOMAL, BM_BIG
    }
    public BonusModel bounsModel = BonusModel.BM_NOMAL;
    /// <summary>
    /// The parents of imgGroupIcon and imgGroupLock are switched on and off as whole containers,
    /// while imgGroupLock itself is also hidden on its own when the group unlocks.
    /// </summary>
    public Image imgGroupIcon, imgGroupLock, imgIconMask, imgLockMask;
    public GameObject BonusObj;     //生成容器  
    public int groupIndex;

    //抽奖
    System.Collections.Generic.List<ItemDate> itemDate;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 获取奖励
    /// </summary>
    public void GetBounsAndUnlock(bool _unLock = true)
    {
        if (_unLock)
        {
            // Group 0 never has a bonus, so it only swaps lock for icon, loads the minimap and
            // hides the bonus container.
            if (groupIndex == 0)
            {
                imgGroupIcon.transform.parent.gameObject.SetActive(true);

                imgGroupLock.gameObject.SetActive(false);

                StartCoroutine(ChapterManager.instance.GetMinniMap(groupIndex, imgGroupIcon));
                BonusObj.SetActive(false);
            }
            else
            {
                // The flag key joins the prefix and the index, so group 3 reads "ChapterBouns3"; 1
                // means claimed, and a missing key reads as 0, so the bonus is granted.
                int _getBonus = PlayerPrefs.GetInt("ChapterBouns" + groupIndex, 0);
                if (_getBonus != 1)
                {
                    ItemInfo[] bonusItems = BonusObj.GetComponentsInChildren<ItemInfo>();
                    // The list is made on first use and kept; the animation callback empties it
                    // after granting, so a later claim does not grant the same items twice.
                    if (itemDate == null)
                    {
                        itemDate = new System.Collections.Generic.List<ItemDate>();
                    }
                    for (int i = 0; i < bonusItems.Length; i++)
                    {
                        itemDate.Add(new ItemDate(bonusItems[i]));
                    }

                    // Coins fly from the world origin to a point 8 units right of the coin
                    // counter; the callback turns every collected ItemDate into knapsack items.
                    AnimTool.instance.CoinCollect(Vector3.zero, CoinAndScorePanel.instance.txtCoin.transform.position + Vector3.right * 8, 8,
                        () =>
                        {
                            for (int i = 0; i < itemDate.Count; i++)
                            {
                                itemDate[i].GetItemToKnapsack();
                            }
                            itemDate.Clear();

                        }, 10);
                    // The claimed flag is written as soon as the animation starts, not inside its
                    // callback.
                    PlayerPrefs.SetInt("ChapterBouns" + groupIndex, 1);
                }
                BonusObj.SetActive(false);

                StartCoroutine(ChapterManager.instance.GetMinniMap(groupIndex, imgGroupIcon));

                imgGroupIcon.transform.parent.gameObject.SetActive(true);

                imgGroupLock.gameObject.SetActive(false);
            }


        }
        else
        {
            // On this branch _unLock is false, so the lock's parent and the bonus container are
            // shown and the icon's parent is hidden.
            imgGroupLock.transform.parent.gameObject.SetActive(!_unLock);

            BonusObj.SetActive(!_unLock);

            imgGroupIcon.transform.parent.gameObject.SetActive(_unLock);
        }

    }

    /// <summary>
    /// Replays the coin animation from this object's position and grants whatever is still in
    /// itemDate, without clearing it; itemDate must already have been created by a bonus claim.
    /// </summary>
    public void Test()
    {
        AnimTool.instance.CoinCollect(transform.position, CoinAndScorePanel.instance.txtCoin.transform.position + Vector3.right * 8, 8, () =>
         {
             for (int i = 0; i < itemDate.Count; i++)
             {
                 itemDate[i].GetItemToKnapsack();
             }

         }, 10);
    }
    /// <summary>
    /// 开启 
    /// </summary>
    /// <param name="_isLock">If set to <c>true</c> is lock.</param>
    public void Show(bool _isLock = true)
    {
        // Only ever turns the lock's parent on; calling with false changes nothing.
        if (_isLock)
        {
            imgGroupLock.transform.parent.gameObject.SetActive(_isLock);
        }
    }

    public void SetGroupIcon(bool isUnlock, Sprite sprIcon, bool isShowEffect)
    {
        // The icon container and the lock image are always set to opposite states, so exactly one
        // of them shows.
        imgGroupIcon.sprite = sprIcon;
        imgGroupIcon.transform.parent.gameObject.SetActive(isUnlock);
        imgGroupLock.gameObject.SetActive(!isUnlock);
    }
}
