/*
 * Lays out one word as a row or column of MyChar tiles. SetWord shows one tile per letter and
 * hides the rest, and SetWordPos assigns grid coordinates. SetRealWordPos commits them to the grid
 * and the screen, and FinishWord or FinishWordFast reveals the letters. Each method that loops
 * over word.Length needs at least that many child tiles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyWord : MonoBehaviour {
    public string word = string.Empty;
    public MyChar[] charScripts;

    public bool isHorizontal = true;

    void Awake() {
        charScripts = GetComponentsInChildren<MyChar>();
    }

    // Update is called once per frame
    void Update() {

    }

    public void SetWord(string word) {
        this.word = word;
        for (int i = 0; i < charScripts.Length; i++) {
            if (i < word.Length) {
                charScripts[i].gameObject.SetActive(true);
                charScripts[i].SetChar(word[i]);
            }
            else {
                charScripts[i].gameObject.SetActive(false);
            }
        }
        isHorizontal = true;
    }
    /// <summary>
    /// 某个单词设置完成后的特效
    /// </summary>
    public void FinishWord() {
        // Reveals the letters one by one after half a second, 0.1 s apart. Each letter's position
        // is also passed to WordManager.ShowAllCombineCharByPos_1.
        StartCoroutine("DelayFinishChar");
    }

    IEnumerator DelayFinishChar() {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < word.Length; i++) {
            charScripts[i].FinishCharFast();
            charScripts[i].FinishChar();
            WordManager.instance.ShowAllCombineCharByPos_1(charScripts[i].pos);
            SoundManager.instance.PlayClip("字符出现");
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// 完成该单词
    /// </summary>
    public void FinishWordFast() {
        // Walks all child tiles, hidden ones included.
        for (int i = 0; i < charScripts.Length; i++) {
            charScripts[i].FinishCharFast();
            charScripts[i].FinishChar();
        }
    }

    /// <summary>
    /// 设置 单词坐标
    /// </summary>
    /// <param name="startPos">单词 第一个字母起始的位置</param>
    /// <param name="horizontal">什么方向</param>
    public void SetWordPos(CharPosition startPos, bool horizontal, CharPosition offsetPos) {
        isHorizontal = horizontal;
        for (int i = 0, length = word.Length; i < length; i++) {
            if (isHorizontal) {
                charScripts[i].SetPos(new CharPosition(startPos.x + i + offsetPos.x, startPos.y + offsetPos.y));
            } else {
                // Vertical words run downward: from start (1, 2) with zero offset, a three-letter
                // word gets (1, 2), (1, 1) and (1, 0).
                charScripts[i].SetPos(new CharPosition(startPos.x + offsetPos.x, startPos.y - i + offsetPos.y));
            }
        }
    }

    public void SetRealWordPos() {
        for (int i = 0, length = word.Length; i < length; i++) {
            charScripts[i].SetRealPos();
        }
    }

}
