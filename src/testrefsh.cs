/*
 * On Start, refreshes a UI_Control_ScrollFlow once, using the assigned one or else one on this
 * same object, and logs an error if neither exists.
 */
using UnityEngine;

public class testrefsh : MonoBehaviour
{

    public UI_Control_ScrollFlow _ScrollFlow;

    // Start is called before the first frame update
    void Start()
    {
        if (_ScrollFlow == null)
        {
            _ScrollFlow = this.gameObject.GetComponent<UI_Control_ScrollFlow>();
        }

        if (_ScrollFlow != null)
        {
            _ScrollFlow.Refresh();
        }
        else
        {
            Debug.LogError("UI_Control_ScrollFlow 为空");
        }
    }

   
    void Update()
    {
        
    }
}
