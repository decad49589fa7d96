using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Carousel on the parent of its items. An item's place v runs from 0 to 1 with 0.5 in the middle,
/// where it is fullest and largest; a drag moves every item and the nearest one then snaps there.
/// </summary>
public class UI_Control_ScrollFlow : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //v 从 0 到 1 对应的宽度
    public float Width = 1000;
    //相邻两项之间的 v
    public float AddValue = 0.2f;
    public float MaxScale = 1;
    public float MinScale = 0.5f;

    UI_Control_ScrollFlow_Item[] items;
    float lastX;

    /// <summary>
    /// Places the child items AddValue apart, the middle one at 0.5.
    /// </summary>
    public void Refresh()
    {
        items = GetComponentsInChildren<UI_Control_ScrollFlow_Item>();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Init(this);
            items[i].v = 0.5f + (i - (items.Length - 1) * 0.5f) * AddValue;
            items[i].Refresh();
        }
    }

    public float GetPosition(float v)
    {
        return (v - 0.5f) * Width;
    }

    public float GetApa(float v)
    {
        return Mathf.Max(0, 1 - Mathf.Abs(v - 0.5f) * 2);
    }

    public float GetScale(float v)
    {
        return MinScale + (MaxScale - MinScale) * GetApa(v);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        lastX = eventData.position.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Move((eventData.position.x - lastX) / Width);
        lastX = eventData.position.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float d = 1;
        for (int i = 0; i < items.Length; i++)
        {
            if (Mathf.Abs(0.5f - items[i].v) < Mathf.Abs(d))
            {
                d = 0.5f - items[i].v;
            }
        }
        Move(d);
    }

    void Move(float value)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Drag(value);
        }
    }
}
