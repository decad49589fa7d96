using UnityEngine;

/// <summary>
/// The scene's panel switcher: its listPanelObj holds the settings, shop and contact panels. It
/// also shows or hides the Facebook buttons.
/// </summary>
public class UISetManagerPanel : SceneManagerPanelBase
{
    public static new UISetManagerPanel instance;
    //带 CloseFaceBook 组件的 facebook 按钮
    public CloseFaceBook[] faceBookBtns;

    public override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public void AddDebug(string _str)
    {
        Debug.Log(_str);
    }

    /// <summary>
    /// true hides the Facebook buttons; false shows again those it hid, and lets the others show
    /// as their screens say, unless the player has logged in: then they stay hidden.
    /// </summary>
    public void CloseFaceBook(bool _isClose)
    {
        if (!_isClose && FacebookManager.instance.IsEverLogged())
            return;
        for (int i = 0; i < faceBookBtns.Length; i++)
        {
            if (!_isClose && faceBookBtns[i].enabled)
            {
                faceBookBtns[i].gameObject.SetActive(true);
            }
            faceBookBtns[i].enabled = _isClose;
        }
    }
}
