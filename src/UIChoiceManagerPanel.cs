using UnityEngine;

/// <summary>
/// Holds the map panels and leaves them for the game.
/// </summary>
public class UIChoiceManagerPanel : MonoBehaviour
{
    public static UIChoiceManagerPanel instance;
    //地图面板的父节点
    public Transform controllTrans;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Closes the level map and the start screen and plays the level; the level loads through
    /// LevelManager.PlayNow, after the caller's own work this frame.
    /// </summary>
    public void OnBtnPlayGame(int _levelId)
    {
        UILevelChoosePanel.instance.ShowPanel(false);
        if (UIStartPanel.instance.isActiveAndEnabled)
        {
            UIStartPanel.instance.OpenPanel(true);
        }
        LevelManager.instance.PlayNow(_levelId);
    }
}
