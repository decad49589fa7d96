/*
 * Contact-us panel that scales itself in and out and sends the text of its first child InputField
 * through FirebaseManager before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using LitJson;

public class UIContactUsPanel : UIPanelBase
{
    protected override void Start()
    {
        panelName = PanelName.PN_CONTACTUS;
    }

    public override void ShowPanel(bool isTrue = true)
    {
        if (isTrue)
        {
            AnimTool.instance.ScaleOpen(gameObject, 0f);
        }
        else
        {
            AnimTool.instance.ScaleClose(gameObject, 0f);
        }
    }


    public void OnbtnSendClick()
    {
        InputField input = gameObject.GetComponentInChildren<InputField>();

        // Without an input field, nothing is sent and the panel stays open.
        if (input != null)
        {
            FirebaseManager.instance.ContactUs(input.text);
            ShowPanel(false);
        }
    }
}
