/*
 * When Show runs, it writes the static curLevel, shared by all instances, into leveText.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurLevelData : MonoBehaviour
{
    public Text leveText;//不管哪里的等级显示，都换成一个
    public static int curLevel = 1;

    public void Show()
    {
        leveText.text = curLevel.ToString();
    }
}
