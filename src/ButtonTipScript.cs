/*
 * A click on this object shows needDisplayObj for 2 seconds. Clicks while it is already shown
 * neither restart nor extend that time, and disabling the component hides it and cancels the
 * pending hide.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonTipScript : MonoBehaviour,IPointerClickHandler
{
    public GameObject needDisplayObj;

	// Use this for initialization
	void Start ()
    {
        needDisplayObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void OnBtnDown()
    {
        if (!needDisplayObj.activeSelf)
        {
            CancelInvoke("CloceDisplay");
            Invoke("CloceDisplay", 2);

            needDisplayObj.SetActive(true);
        }
    }

    private void OnDisable()
    {
        needDisplayObj.SetActive(false);
        CancelInvoke("CloceDisplay");
    }
    void CloceDisplay()
    {
        needDisplayObj.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("已经点击到了");
        OnBtnDown();
    }
}
