/*
 * Debug panel actions that jump to a typed level or grant coins and tip items, refreshing the menu
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestTool : MonoBehaviour
{
    public InputField inputText;
    // Start is called before the first frame update
    void Start()
    {
        inputText.text = inputText.placeholder.GetComponent<Text>().text;
    }

    void Update()
    {
    }

    public void OnBtnGoLevel()
    {
        int level = 0;

        try
        {
            level = int.Parse(inputText.text);
            // The input is 1-based and is checked against the level count before it becomes a
            // 0-based index; text that doesn't parse is swallowed by the catch.
            if (level>0 && level <= LevelManager.instance.listAllLevelChars.Count)
            {
                LevelManager.instance.ResetCurLevel(level - 1);
            }
        }
        catch
        {
           
        }
    }

    public void OnBtnAddMoney()
    {
        GameData.instance.Coin += 1000;
        UIMenu.instance.UpdateUI();
    }

    public void OnBtnAddItem()
    {
        GameData.instance.RandomRangeTip += 5;
        GameData.instance.ChooseTip += 5;
        GameData.instance.BulbTip += 5;
        UIMenu.instance.UpdateUI();
    }
}
