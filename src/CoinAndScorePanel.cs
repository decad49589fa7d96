/*
 * Shows the player's coin count and total score from GameData as text, and can move itself to
 * another world position and back. Init stores the instance, records where coinPos starts, wires
 * the coin button to open the shop panel, shows both groups and writes the current values.
 * DisplayCionOnPos and InitCoiinDisplay work as a pair. The first moves the panel, raises the
 * parent canvas order and hides the setBtn button. The second restores the order, the position and
 * that button. Values of one million or more are shown in whole millions.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinAndScorePanel : UIPanelBase {
    public Text txtCoin;
    public Text txtScore;
    Button SetBtn;
    /// <summary>
    /// Found on first read as the Button on the parent's first child, then cached, with that
    /// child's name logged; assigning a value replaces the cached button.
    /// </summary>
    public Button setBtn
    {
        get
        {
            if (SetBtn == null)
            {
               Transform shu= transform.parent.GetChild(0);
                Debug.Log(shu.name);
                SetBtn = shu.GetComponent<Button>();
            }
            return SetBtn;
        }
        set
        {
            SetBtn = value;
        }
    }

    public Transform coinPos;
    public Button btnCoin;
    public static CoinAndScorePanel instance;
    //默认父对象 连同 default_pos
    Transform defaultParent;
    Vector3 pos = Vector3.zero;

    private void Awake()
    {
    }

    private void Start()
    {
        if(!isInit)
        {
            Init();
        }
    }

    public override void Init()
    {
        instance = this;
        defaultParent = transform.parent;

        // The click listener is only attached when the button had to be found here, so a button
        // assigned in the inspector gets no listener from this method.
        if (btnCoin== null)
        {
            btnCoin = GetComponentInChildren<Button>();
            if(btnCoin!=null)
            btnCoin.onClick.AddListener(OnBtnCoinChick);
        }

        // Keeps the starting position so InitCoiinDisplay can put coinPos back after
        // DisplayCionOnPos has moved the panel.
        pos = coinPos.position;
        ShowPanel();
        UpdateCoin();
        UpdateTotleScore();
    }

    public override void ShowPanel(bool _isShow)
    {
    }

    public void OnBtnCoinChick()
    {
        UISetManagerPanel.instance.OpenPanel(PanelName.PN_SHOP);
    }

    public void DisplayCionOnPos(Vector3 _pos,bool _isShowFlower=true)
    {
        transform.position = _pos;
        // Requires a Canvas on the parent; the higher sorting order draws it above canvases with a
        // lower order while the panel sits at _pos.
        transform.parent.GetComponent<Canvas>().sortingOrder = 12;
        setBtn.gameObject.SetActive(false);

        ShowPanel(_isShowFlower);
    }

    public void InitCoiinDisplay()
    {
        // Puts the parent canvas back to the lower order used in the normal layout.
        transform.parent.GetComponent<Canvas>().sortingOrder = 9;
        if (coinPos != null)
        {
            coinPos.position = pos;
        }
        transform.position = coinPos.position;
        setBtn.gameObject.SetActive(true);

        ShowPanel();
    }


    public void UpdateCoin()
    {
        // Integer division truncates: 2,750,000 shows as "2M", while 999,999 still shows in full.
        if (GameData.instance.Coin < 1000000)
        {
            txtCoin.text = GameData.instance.Coin.ToString();
        }
        else
        {
            int temp = 0;
            temp = GameData.instance.Coin / 1000000;
            txtCoin.text = temp.ToString() + "M";
        }
    }

    public void UpdateTotleScore()
    {
        if (GameData.instance.TotalScore < 1000000)
        {
            txtScore.text = GameData.instance.TotalScore.ToString();
        }
        else
        {
            int temp = 0;
            temp= GameData.instance.TotalScore / 1000000;
            txtScore.text = temp.ToString() + "M";
        }
    }


    /// <summary>
    /// Each flag toggles the parent of its text object, so the whole coin or score group appears or
    /// disappears, not just the number.
    /// </summary>
    public void ShowPanel(bool _showFlower=true,bool _showCoin=true)
    {
        if(_showCoin)
        {
            txtCoin.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            txtCoin.transform.parent.gameObject.SetActive(false);
        }

        if (_showFlower)
        {
            txtScore.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            txtScore.transform.parent.gameObject.SetActive(false);
        }
    }
}
