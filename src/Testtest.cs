/*
 * A test panel that jumps to a level typed into an input field and prints that level's word
 * counts; ShowPanel opens or closes it through AnimTool.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Testtest : MonoBehaviour
{
    public int TestId;
    public InputField inputText;
    public Button sure;
    // Use this for initialization
    void Start()
    {
        // Starts hidden; the listener added next stays registered for when the panel is shown.
        gameObject.SetActive(false);
        sure.onClick.AddListener(OnBtnTestBegin);
    }
    public void OnBtnTestBegin()
    {
        // int.Parse throws FormatException on empty or non-numeric input.
        TestId = int.Parse(inputText.text);
        UILevelChoosePanel.instance.gameObject.SetActive(false);
        if (UIStartPanel.instance.isActiveAndEnabled == true)
        {
            UIStartPanel.instance.OpenPanel(true);
        }
        // The input is one-based: typing 5 resets to level index 4.
        LevelManager.instance.ResetCurLevel(TestId - 1);
        if (TestId != 0)
        {
            print("当前关卡为" + (GameData.instance.LevelId + 1));
            print("普通词个数为" + (LevelManager.instance.listShowWords.Count));

            print("隐藏词个数为" + (LevelManager.instance.listHideWords.Count));
            // Prints the length of the last entry of listShowWords, which must not be empty here.
            print("最长普通单词位数为" + (LevelManager.instance.listShowWords[LevelManager.instance.listShowWords.Count - 1].Length));
        }
    }
    public void ShowPanel(bool isTrue)
    {
        if (isTrue == true)
        {
            AnimTool.instance.ScaleOpen(gameObject, 0f);
            // Vector3.left * 0 is the zero vector, so opening and closing use no offset.
            AnimTool.instance.MoveOpen(gameObject, Vector3.left * 0, Vector3.zero, Ease.Flash);
            SoundManager.instance.PlayClip("打开dailybonus 1");
        }
        else
        {
            AnimTool.instance.MoveClose(gameObject, Vector3.left * 0, 0);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
