using DG.Tweening;
using UnityEngine;

/// <summary>
/// 新的玩法文件夹里面的 代码 用于统一管理
/// </summary>

public class ChoosePanel : UIPanelBase {
    /// <summary>
    /// Opening this panel only forwards to the choose-tip button handler and shows nothing of its
    /// own.
    /// </summary>
    public override void ShowPanel(bool _isShow) {
         UIGameManagerPanel.instance.OnChooseTipBtnChick();
        return;
    }
}
