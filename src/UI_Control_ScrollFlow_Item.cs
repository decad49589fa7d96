/*
 * One entry of a scroll-flow strip whose x position, alpha and scale all come from a single value,
 * v. Awake gathers the Image and Text components returned by GetComponentsInChildren into its
 * lists, skipping duplicates. Init must run before Drag or Refresh, because Refresh reads rect and
 * asks the parent for position, alpha and scale at v. Drag shifts v, then applies all three again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Control_ScrollFlow_Item : MonoBehaviour
{
    UI_Control_ScrollFlow parent;

    [HideInInspector]
    public RectTransform rect;

    public GameObject img;
    public List<Image> imgList;
    public List<Text> txtList;

    public float v;

    Vector3 p;
    Vector3 s;

    public float sv;

    Color color;

    private void Awake()
    {
        if (imgList == null)
        {
            imgList = new List<Image>();
        }

        if (txtList == null)
        {
            txtList = new List<Text>();
        }

        Image[] imgs = gameObject.GetComponentsInChildren<Image>();
        if (imgs != null)
        {
            for (int i = 0; i < imgs.Length; i++)
            {
                if (!imgList.Contains(imgs[i]))
                {
                    imgList.Add(imgs[i]);
                }
            }
        }

        Text[] texts = gameObject.GetComponentsInChildren<Text>();
        if (texts != null)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (!txtList.Contains(texts[i]))
                {
                    txtList.Add(texts[i]);
                }
            }
        }      
    }

    public void Init(UI_Control_ScrollFlow _parent)
    {
        rect = GetComponent<RectTransform>();
        parent = _parent;
    }

    public void Drag(float value)
    {
        v += value;

        Refresh();
    }

    public void Refresh()
    {
        p = rect.localPosition;
        p.x = parent.GetPosition(v);
        rect.localPosition = p;

        color.a = parent.GetApa(v);
        for (int i = 0; i < imgList.Count; i++)
        {
            // Only alpha is replaced, so each graphic keeps its own colour while the item fades.
            imgList[i].color = new Color(imgList[i].color.r, imgList[i].color.g, imgList[i].color.b, color.a);
        }

        for (int i = 0; i < txtList.Count; i++)
        {
            txtList[i].color = new Color(txtList[i].color.r, txtList[i].color.g, txtList[i].color.b, color.a);
        }

        sv = parent.GetScale(v);

        s.x = sv;
        s.y = sv;
        // Z stays at 1, so only width and height follow the parent's scale for v.
        s.z = 1;

        rect.localScale = s;
    }
}
