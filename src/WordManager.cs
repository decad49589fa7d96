using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The crossword board: lays the shown words of a level out on its MyWord children, crossing on
/// shared letters, and reveals the letters that crossing words share.
/// </summary>
public class WordManager : MonoBehaviour {
    public static WordManager instance;
    /// <summary>
    /// The letter in each cell at [x + 50, y + 50], '\0' when empty, so cells run from -50 to 49.
    /// </summary>
    public static char[,] posUse = new char[100, 100];
    public float cellWidth = 60;
    public MyWord[] myWords;
    /// <summary>
    /// The words that got a place on the board this level.
    /// </summary>
    public List<string> listHasPosWord = new List<string>();

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// The board's word with this text, or null.
    /// </summary>
    public MyWord GetWordScriptByStr(string str) {
        foreach (MyWord w in myWords) {
            if (w.gameObject.activeSelf && w.word == str)
                return w;
        }
        return null;
    }

    /// <summary>
    /// 重新排列当前关卡要显示的单词: longest first, each on one MyWord, the board centred.
    /// </summary>
    public void ReSetCurLevelWords() {
        List<string> words = new List<string>(LevelManager.instance.listShowWords);
        words.Sort((a, b) => b.Length - a.Length);
        CharPosition[] starts = new CharPosition[words.Count];
        bool[] horizontals = new bool[words.Count];
        CharPosition offset = LayOut(words, starts, horizontals);

        int oldCount = myWords.Length;
        if (oldCount < words.Count) {
            System.Array.Resize(ref myWords, words.Count);
            for (int i = oldCount; i < words.Count; i++) {
                myWords[i] = CloneWord(myWords[0]);
            }
        }

        // SetRealPos fills posUse again at the centred cells.
        posUse = new char[100, 100];
        for (int i = 0; i < myWords.Length; i++) {
            myWords[i].gameObject.SetActive(i < words.Count);
            if (i >= words.Count)
                continue;
            myWords[i].SetWord(words[i]);
            // Tiles past the word's end leave the board and count as open, so callers that walk
            // every tile (ShowChar, WordTip) reveal nothing with them; a choose tip's light goes off.
            foreach (MyChar c in myWords[i].charScripts) {
                c.SetPos(new CharPosition(100, 100));
                c.ShowChooseTipEffect(false);
                if (!c.gameObject.activeSelf)
                    c.txtChar.color = new Color(c.txtChar.color.r, c.txtChar.color.g, c.txtChar.color.b, 1);
            }
            myWords[i].SetWordPos(starts[i], horizontals[i], offset);
            myWords[i].SetRealWordPos();
        }
        listHasPosWord = words;
        StartCoroutine(DelayInitSpecialMode());
    }

    /// <summary>
    /// Clones a word. The template's tiles, backgrounds and tip effects are switched on first,
    /// because MyWord.Awake and MyChar.Awake of the clone only find active children.
    /// </summary>
    MyWord CloneWord(MyWord template) {
        foreach (MyChar c in template.charScripts) {
            c.gameObject.SetActive(true);
            c.bgObj.SetActive(true);
            c.ShowChooseTipEffect(true);
        }
        MyWord clone = Instantiate(template, template.transform.parent);
        foreach (MyChar c in template.charScripts)
            c.ShowChooseTipEffect(false);
        return clone;
    }

    /// <summary>
    /// One frame later LoadCurLevelData has dropped the words found before, so a word still to find
    /// carries the pickups.
    /// </summary>
    IEnumerator DelayInitSpecialMode() {
        yield return null;
        List<string> list = LevelManager.instance.listShowWords;
        SpecialMode.instance.InitSpecialMode(GetWordScriptByStr(list[Random.Range(0, list.Count)]), 0);
    }

    /// <summary>
    /// 显示与该位置重合的其他单词的字母
    /// </summary>
    public void ShowAllCombineCharByPos_1(CharPosition pos) {
        foreach (MyWord w in myWords) {
            if (!w.gameObject.activeSelf)
                continue;
            for (int i = 0; i < w.word.Length; i++) {
                if (w.charScripts[i].pos.x == pos.x && w.charScripts[i].pos.y == pos.y)
                    w.charScripts[i].FinishCharFast();
            }
        }
    }

    /// <summary>
    /// Lays the words out on an emptied posUse and returns the offset that centres them. Each word
    /// takes the crossing that keeps the board smallest (longest side, then area). A word that
    /// crosses nothing is tried again after the others (at most words.Count retries in all), then
    /// goes two rows below the others.
    /// </summary>
    public static CharPosition LayOut(List<string> words, CharPosition[] starts, bool[] horizontals) {
        posUse = new char[100, 100];
        int minX = 0, maxX = 0, minY = 0, maxY = 0, deferred = 0;
        for (int n = 0; n < words.Count; n++) {
            string word = words[n];
            int best = int.MaxValue, len = word.Length - 1;
            starts[n] = n == 0 ? new CharPosition(0, 0) : new CharPosition(minX, minY - 2);
            horizontals[n] = true;
            for (int x = minX; x <= maxX; x++) {
                for (int y = minY; y <= maxY; y++) {
                    for (int i = 0; i <= len; i++) {
                        if (At(x, y) != word[i])
                            continue;
                        for (int d = 0; d < 2; d++) {
                            bool h = d == 0;
                            int sx = h ? x - i : x, sy = h ? y : y + i;
                            int bw = Mathf.Max(maxX, h ? sx + len : sx) - Mathf.Min(minX, sx) + 1;
                            int bh = Mathf.Max(maxY, sy) - Mathf.Min(minY, h ? sy : sy - len) + 1;
                            int cost = Mathf.Max(bw, bh) * 1000 + bw * bh;
                            if (cost < best && CanPlace(word, sx, sy, h)) {
                                best = cost;
                                starts[n] = new CharPosition(sx, sy);
                                horizontals[n] = h;
                            }
                        }
                    }
                }
            }
            if (best == int.MaxValue && n > 0 && deferred < words.Count) {
                deferred++;
                words.Add(word);
                words.RemoveAt(n--);
                continue;
            }
            int dx = horizontals[n] ? 1 : 0, dy = horizontals[n] ? 0 : -1;
            CharPosition s = starts[n];
            for (int i = 0; i <= len; i++)
                posUse[s.x + dx * i + 50, s.y + dy * i + 50] = word[i];
            minX = Mathf.Min(minX, s.x);
            maxX = Mathf.Max(maxX, s.x + dx * len);
            minY = Mathf.Min(minY, s.y + dy * len);
            maxY = Mathf.Max(maxY, s.y);
        }
        return new CharPosition(-(minX + maxX) / 2, -(minY + maxY) / 2);
    }

    /// <summary>
    /// Whether the word may start at (x, y): the cells before and after it must be empty, each
    /// letter must fall on an empty cell or the same letter, a new letter must have empty cells on
    /// both sides, and no two letters in a row may fall on placed ones (that would run along a
    /// placed word).
    /// </summary>
    static bool CanPlace(string word, int x, int y, bool h) {
        int dx = h ? 1 : 0, dy = h ? 0 : -1;
        if (At(x - dx, y - dy) != '\0' || At(x + dx * word.Length, y + dy * word.Length) != '\0')
            return false;
        for (int i = 0; i < word.Length; i++) {
            int cx = x + dx * i, cy = y + dy * i;
            char c = At(cx, cy);
            if (c == '\0' ? At(cx + dy, cy + dx) != '\0' || At(cx - dy, cy - dx) != '\0'
                : c != word[i] || (i > 0 && At(cx - dx, cy - dy) != '\0'))
                return false;
        }
        return true;
    }

    /// <summary>
    /// The letter at (x, y); outside the grid counts as taken.
    /// </summary>
    static char At(int x, int y) {
        return x < -50 || x > 49 || y < -50 || y > 49 ? '#' : posUse[x + 50, y + 50];
    }
}
