using UnityEngine;

/// <summary>
/// Share panel; FacebookManager closes it after a share.
/// </summary>
public class UIShareLinkPanel : MonoBehaviour
{
    public static UIShareLinkPanel Instance;
    public System.Uri uri;

    private void Awake()
    {
        Instance = this;
    }

    public void CloseThisObj()
    {
        AnimTool.instance.ScaleClose(gameObject);
    }
}
