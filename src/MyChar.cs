/*
 * Shows one letter tile of the word grid. SetChar stores an uppercase letter with the text faded
 * out and the background hidden, and FinishChar later reveals both with a scale pop. SetPos
 * records grid coordinates, and SetRealPos writes the letter into WordManager's shared grid and
 * places the tile.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MyChar : MonoBehaviour {
    public Text txtChar;
    public GameObject bgObj;

    public bool isCanCombineCheck = true;
    public CharPosition pos = new CharPosition ();
    GameObject objChooseTipEffect;//选择刀了自己 播放的 粒子
    void Awake() {
        txtChar = GetComponentInChildren<Text>();
        // 取消光效 
        txtChar.transform.GetChild(0).gameObject.SetActive(false);
        bgObj = GetComponentInChildren<Image>().gameObject;
        // 取消
        objChooseTipEffect = GetComponentInChildren<ParticleSystem>().gameObject;
        objChooseTipEffect.SetActive(false);
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// 设置字符外观
    /// </summary>
    /// <param name="c"></param>
    public void SetChar(char c) {
        txtChar.text = c.ToString().ToUpper();
        bgObj.SetActive(false);
        txtChar.DOFade(0, 0.1f);//bg显示出来再显示其诶本单词
        isCanCombineCheck = true;

    }

    public void FinishChar() {
        bgObj.SetActive(true);
        transform.localScale = Vector3.one * 1.3f;
        // Pops from 1.3 down to normal size over 0.3 s while the letter fades in.
        transform.DOScale(1, 0.3f);
        txtChar.DOFade(1f, 0.4f);
    }

    public void FinishCharFast() {
        if (bgObj.activeSelf == false)
            bgObj.SetActive(true);
        if (txtChar.color.a != 1) {
            txtChar.DOFade(1f, 0.4f);
        }
    }

    public void SetPos(CharPosition tarPos) {
        pos = tarPos;
    }

    public void SetRealPos() {
        // The grid is offset by 50 so negative coordinates fit. Position (-2, 3) is stored at
        // posUse[48, 53] and placed at (-2, 3) times cellWidth.
        WordManager.posUse[pos.x + 50, pos.y + 50] = txtChar.text[0];
        transform.localPosition = new Vector2(pos.x, pos.y) * WordManager.instance.cellWidth;
    }

    /// <summary>
    /// 是否 显示 背景光 也是动画的一部分
    /// </summary>
    /// <param name="isTrue"></param>
    public void ShowChooseTipEffect(bool isTrue) {
        objChooseTipEffect.SetActive(isTrue);
    }

}
