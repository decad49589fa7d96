/*
 * Half a second after starting, begins loading the "Start" scene asynchronously and shows a
 * progress bar with a percentage that updates every frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UILoadingPanel : MonoBehaviour
{

  public Text loadTxt;
  public Image fillImage;
  public Text fillTxt;
  AsyncOperation ao;
  bool isLoading;

  // Use this for initialization
  void Start()
  {
    fillImage.transform.parent.gameObject.SetActive(false);

    Invoke("Yanchi", 0.5f);
  }

  private void Update()
  {
    if (isLoading)
    {
      // Unity's async progress stops at 0.9 until the scene activates, so it is scaled by 10/9.
      // For example, 0.45 becomes 0.5 and shows "50%".
      fillImage.fillAmount = ao.progress * 10 / 9;
      fillTxt.text = ((int)(fillImage.fillAmount * 100)).ToString() + "%";
    }
  }

  public void Yanchi()
  {
    ao = SceneManager.LoadSceneAsync("Start");

    loadTxt.DOFade(1, 0.1f);
    fillImage.transform.parent.gameObject.SetActive(true);
    fillImage.fillAmount = ao.progress;
    fillTxt.text = ((int)(ao.progress * 100)).ToString() + "%";
    isLoading = true;
  }
}
