using UnityEngine;

public class ShowThePanel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The panel starts hidden until ShowPanel(true) is called.
        gameObject.SetActive(false);        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowPanel(bool isTrue)
    {
        if(isTrue)
        {
            AnimTool.instance.ScaleOpen(gameObject, 0.0f);
            // Vector3.left * 0 equals Vector3.zero, so both vector arguments here are zero.
            AnimTool.instance.MoveOpen(gameObject     , Vector3.left * 0   , Vector3.zero);
        }
        else
        {
            AnimTool.instance.MoveClose(gameObject, Vector3.left * 0, 0f);
        }
    }
}
