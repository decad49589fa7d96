/*
 * Base for panels: Start runs the overridable Init once, guarded by isInit, and IsThisObjOpen
 * reports the object's own active flag; the other hooks are empty virtuals.
 */
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
    public PanelName panelName;
    protected bool isInit = false;

    public virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        if (isInit == false)
        {
            Init();
            isInit = true;
        }
    }

    //用来判断这个界面是否开着
    public virtual bool IsThisObjOpen()
    {
        return gameObject.activeSelf;
    }

    public virtual void Init()
    {
    }

    public virtual void ShowPanel(bool _isShow)
    {
    }
}
