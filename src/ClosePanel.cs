using DG.Tweening;
using UnityEngine;

public class ClosePanel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Opening runs AnimTool's scale and move animations. Closing runs only its move animation.
    /// </summary>
    public void ShowPanel(bool isTrue)
    {
        if (isTrue)
        {
            AnimTool.instance.ScaleOpen(gameObject,0);

            AnimTool.instance.MoveOpen(gameObject, Vector3.left * 0,
                Vector3.zero,
                Ease.Flash);
        }
        else
        {
            AnimTool.instance.MoveClose(gameObject, Vector3.left * 0,0);
        }
    }
}
