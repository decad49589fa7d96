/*
 * When enabled, copies the assigned PlayerRank's score text, name text and icon sprite into this
 * panel, and does nothing if none is assigned.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// 排行榜奖励 页面
public class UIRankRewardPanel : MonoBehaviour
{
  public PlayerRank playerRankInfo;
  public Text playerScore;
  public Text playerId;
  public Image playerImage;

  void OnEnable()
  {
    if (playerRankInfo == null)
    {
      return;
    }
    playerScore.text = playerRankInfo.txtRankScore.text;
    playerId.text = playerRankInfo.txtRankName.text;
    playerImage.sprite = playerRankInfo.imgRankIcon.sprite;
  }
}
