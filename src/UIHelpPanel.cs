/*
 * Opening first closes the settings panel through UISetManagerPanel, then plays scale and move-in
 * animations with a zero offset; closing moves out with that same zero offset.
 */
using UnityEngine;
using DG.Tweening;

public class UIHelpPanel : UIPanelBase
{
    public override void Init()
    {
    }

    public override void ShowPanel(bool _isShow)
    {
        if (_isShow)
        {
            UISetManagerPanel.instance.ClosePanel(PanelName.PN_SET);
            AnimTool.instance.ScaleOpen(gameObject);
            AnimTool.instance.MoveOpen(gameObject, Vector3.left * 0, Vector3.zero, Ease.Flash);
        }
        else
        {
            AnimTool.instance.MoveClose(gameObject, Vector3.left * 0);
        }
    }
}
