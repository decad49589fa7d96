/*
 * Keeps a list of UIPanelBase panels addressed by PanelName. Start initializes each listed panel
 * once, and ClosePanel and OpenPanel show or hide every matching panel, activating this manager
 * first if needed. OnBtnBack picks the panel a back action should close.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneManagerPanelBase :UIPanelBase {
    public  List<UIPanelBase> listPanelObj;

    public static SceneManagerPanelBase instance;

    public override void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	protected void Start () {
      	// An unassigned list becomes empty, so Init and the loops below simply do nothing.
      	if (listPanelObj ==null)
        {
            listPanelObj = new List<UIPanelBase>();
        }
        if (!isInit)
        {
            Init();
        }

        Debug.Log(gameObject.name);
    }
	
	public override void Init () {

		for(int i=0;i<listPanelObj.Count;i++)
        {
            listPanelObj [i].Init ();
        }

	}

    public override void ShowPanel(bool _isShow)
    {
    }

    public virtual void ClosePanel(PanelName _panelName,bool _Closed=true)
    {
        if(!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            Debug.Log("已打开 对象 "+gameObject.name);
        }
        //遍历数组 找到对象
        for(int i=0;i< listPanelObj.Count;i++)
        {
            // Does not stop at the first match; every panel with this name gets
            // ShowPanel(!_Closed).
            if(_panelName== listPanelObj[i].panelName)
            {
                //显示  对象 
                listPanelObj[i].ShowPanel(!_Closed);
                //打印 日志 
                Debug.Log(gameObject.name+ " 状态  设置 为 + "+ (!_Closed));
            }    
        }

    }

  public  virtual void OpenPanel(PanelName _panelName,bool _opend=true)
    {
        // Inverts the flag, so opening is closing with false.
        ClosePanel(_panelName, !_opend);
    }
    /// <summary>
    /// Returns the first active panel in list order other than PN_SET and PN_MAIN, or null when
    /// none is active.
    /// </summary>
    public virtual UIPanelBase OnBtnBack()
    {
        for (int i = 0; i < listPanelObj.Count; i++)
        {
            if (listPanelObj[i].panelName == PanelName.PN_SET)
            {
                continue;
            }
            if (listPanelObj[i].panelName == PanelName.PN_MAIN)
            {
                continue;
            }
            if (listPanelObj[i].gameObject.activeSelf == true)
            {
                return listPanelObj[i];
            }
        }
        return null;
    }
}
