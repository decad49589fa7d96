using UnityEngine;

/// <summary>
/// Game screen's tips that no button script of their own handles.
/// </summary>
public class UIGameManagerPanel : MonoBehaviour
{
    public static UIGameManagerPanel instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 选择提示: paid like WordTool.WordTip, by a choose tip or coins, else the shop opens; paid, it
    /// lights the letters of the next shown word.
    /// </summary>
    public void OnChooseTipBtnChick()
    {
        ItemBtnInfo info = UIMenu.instance.btnChooseTip.GetComponent<ItemBtnInfo>();
        if (GameData.instance.ChooseTip <= 0 && GameData.instance.Coin < info.CurCost)
        {
            UISetManagerPanel.instance.OpenPanel(PanelName.PN_SHOP, true);
            return;
        }
        if (LevelManager.instance.listShowWords.Count == 0)
        {
            return;
        }
        info.DeductMoney();

        MyWord word = WordManager.instance.GetWordScriptByStr(LevelManager.instance.listShowWords[0]);
        for (int i = 0; i < word.word.Length; i++)
        {
            word.charScripts[i].ShowChooseTipEffect(true);
        }
        UIMenu.instance.isChooseEffectOpen = true;
    }
}
