using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start screen shown over the game; leaving it shows the level loaded behind it.
/// </summary>
public class UIStartPanel : MonoBehaviour
{
    public static UIStartPanel instance;
    //开场动画
    public GameObject spineAnim;
    //带 CloseFaceBook 组件
    public Button btnFacebook;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// true leaves the start screen for the game, false shows it again.
    /// </summary>
    public void OpenPanel(bool _isOpenGame)
    {
        gameObject.SetActive(!_isOpenGame);
        spineAnim.SetActive(!_isOpenGame);
    }

    //回到首页
    public void OpenHome()
    {
        OpenPanel(false);
    }

    public void CloseFaceBookBtn()
    {
        btnFacebook.GetComponent<CloseFaceBook>().enabled = true;
    }
}
