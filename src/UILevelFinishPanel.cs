/*
 * Runs the level-complete panel. Opening it shows the next level number and the total score. If
 * the level earned points, it adds them to TotalScore and keeps Next disabled while a sequence of
 * six flowers plays. Each flower flies to a target, pulses it and counts the scores up or down,
 * and the pulse re-enables Next. Next hides the panel, which sends score and level to Firebase. It
 * then advances LevelId, may show an interstitial and plays the next level once loading has
 * finished.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILevelFinishPanel : UIPanelBase
{
  public static UILevelFinishPanel instance;
  public Text txtLevelNum;
  public Text txtScore;
  public Transform hua;
  public GameObject objFlower;
  public Button btnNext;

  private int flowerCount = 0;

  private void Awake()
  {
    instance = this;
  }

  void Start()
  {
    transform.localPosition = Vector3.zero;
    // The panel starts hidden and is brought in later through ShowPanel or OpenPanel.
    gameObject.SetActive(false);
  }

  //关卡完成面板update显示
  void UpdateUI()
  {
    // LevelId is zero-based, so one is added for display.
    txtLevelNum.text = "LEVEL " + (GameData.instance.LevelId + 1);
    txtScore.text = GameData.instance.TotalScore.ToString();
  }

  void Update()
  {

  }

  //滚动结束进入下一个关卡
  public void OnBtnNext()
  {
    ShowPanel(false);
    // The score display is pushed 800 units above its original position.
    UIMenu.instance.txtScore.transform.parent.localPosition = UIMenu.instance.oriScorePos + Vector3.up * 800;
    TipPanel.instance.obj.transform.DOScale(new Vector3(2, 2, 2), 0.3f);
    StartCoroutine(DelayGoNextLevel());
  }

  IEnumerator DelayGoNextLevel()
  {
    GameData.instance.LevelId++;
    float _t = 0.1f;
    if (!ADManager.instance.IsNoAd())
    {
      ADManager.instance.ShowBanner();
    }

    int iRandem = 40;
    // Before level 10 the interstitial chance is 20 percent, and 40 percent from then on. Ads are
    // skipped entirely when they are turned off.
    if (GameData.instance.LevelId < 10)
    {
      iRandem = 20;
    }
    if (Random.Range(0, 100) < iRandem)
    {
      if (!ADManager.instance.IsNoAd())
      {
        ADManager.instance.ShowInterstitial();
        _t = 0.8f;
      }
    }

    // The next level is started only after any load in progress finishes, and only if a level
    // exists at the new LevelId.
    yield return new WaitWhile(() => LevelManager.instance.isLoading);
    if (GameData.instance.LevelId < LevelManager.instance.listAllLevelChars.Count)
    {
      LevelManager.instance.PlayNow(GameData.instance.LevelId);
    }
  }

  void LevelFinishAnim()
  {
    UIMenu.instance.ShowScore(true);
    // TotalScore is raised here, before the flowers run, so the counters animate toward the new
    // total.
    GameData.instance.TotalScore += GameCtrl.instance.score;
    Invoke("Shengchenghua", 0.5f);
  }

  public void Shengchenghua()
  {
    GameObject flower = GameObject.Instantiate(objFlower, UIMenu.instance.txtScore.transform);
    flower.transform.DORotate(new Vector3(0, 0, 100), 0.5f);
    flower.transform.DOMove(hua.position, 0.8f).OnComplete(
      () =>
      {
        Destroy(flower);
        txtScore.transform.DOComplete();
        txtScore.color = Color.green;
        hua.DOScale(0.9f, 0.2f).OnComplete(() =>
        {
          txtScore.color = Color.white;
        });
        hua.DOScale(1.2f, 0.2f).OnComplete(() =>
        {
          hua.DOScale(1, 0.2f).OnComplete(() =>
          {
            btnNext.interactable = true;
          });
        });
      });
    // The method re-invokes itself every 0.2 seconds until six flowers have been made. Calls one
    // to five schedule the next call, and the sixth resets the count to zero for the next finish.
    flowerCount++;
    if (flowerCount < 6)
    {
      Invoke("Shengchenghua", 0.2f);
    }
    if (flowerCount >= 6)
    {
      flowerCount = 0;
    }

    // The panel's score counts up to the new total while the menu score counts down to zero.
    AnimTool.instance.ChangeValue(txtScore, GameData.instance.TotalScore, 25);
    AnimTool.instance.ChangeValue(UIMenu.instance.txtScore, 0, 25);
  }

  public override void ShowPanel(bool _isShow)
  {
    if (_isShow == true)
    {
      transform.localPosition = Vector3.zero;

      AnimTool.instance.ScaleOpen(gameObject);

      UpdateUI();

      // Next stays disabled only while the flower animation has something to show. With no score,
      // the button is left as it was.
      if (GameCtrl.instance.score > 0)
      {
        btnNext.interactable = false;
        LevelFinishAnim();

      }

      if (UIHideWordsRewardPanel.instance.gameObject.activeSelf == true)
      {
        // 如果有购物面板，关闭
        UIHideWordsRewardPanel.instance.ShowPanel(false);
      }


      SoundManager.instance.PlayClip("过关");
      SoundManager.instance.PlayClip("bgmLevelFinish");
      SoundManager.instance.bgSource.volume = 0;
    }
    else
    {
      // Hiding the panel is what pushes score and level to Firebase, before it moves off-screen
      // upward.
      FirebaseManager.instance.UpdateScoreAndLevel();
      AnimTool.instance.MoveClose(gameObject, Vector3.up * 1500);
    }
  }

  public void OpenPanel()
  {
    if (gameObject.activeSelf == false)
    {
      transform.localPosition = Vector3.zero;

      AnimTool.instance.ScaleOpen(gameObject);

      UpdateUI();

      if (GameCtrl.instance.score > 0)
      {
        LevelFinishAnim();

      }

      if (UIHideWordsRewardPanel.instance.gameObject.activeSelf == true)
      {
        // 如果有购物面板，关闭
        UIHideWordsRewardPanel.instance.ShowPanel(false);
      }


      SoundManager.instance.PlayClip("过关");
      SoundManager.instance.PlayClip("bgmLevelFinish");
      SoundManager.instance.bgSource.volume = 0;
    }
    else
    {
      FirebaseManager.instance.UpdateScoreAndLevel();
      AnimTool.instance.MoveClose(gameObject, Vector3.up * 1500);
    }
  }
}
