/*
 * Shows or hides itself by activation alone; its button handler quits the application, which does
 * nothing inside the editor.
 */
using UnityEngine;

public class UIExitPanel : UIPanelBase
{
    public override void Init()
    {
    }

    public override void ShowPanel(bool _isShow)
    {
        if (_isShow)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void OnBtnQuitChick()
    {
        Debug.Log("退出程序");
        Application.Quit();
    }
}
