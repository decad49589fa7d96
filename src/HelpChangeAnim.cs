/*
 * Runs a swipeable carousel of help pages with indicator dots. listObj holds the pages in display
 * order, with the visible one at index 0. A drag slides that page and a neighbour together; on
 * release it either tweens both back or calls Move, which animates the swap and rotates the list
 * so the incoming page becomes index 0. The arrow buttons reach Move without a drag, and isMoving
 * blocks both paths until the incoming page's tween ends.
 */
using DG.Tweening;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class HelpChangeAnim : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// Order matters: index 0 is the page on screen, index 1 enters from the right, and the last
    /// entry enters from the left.
    /// </summary>
    public List<GameObject> listObj;
    public GameObject dotObj;
    public Transform dotTrans;
    GameObject moveObj;
    bool isMoving;
    // Set only by a drag that OnBeginDrag accepted; OnDrag and OnEndDrag ignore any other.
    bool isDragging;

    // 响应拖动事件的距离
    public float responseDis = 10;

    //  左边的起始位置
    public Vector2 leftStartPos = Vector3.zero;
    //  右边的起始位置
    public Vector2 rightStartPos = Vector3.zero;

    public Vector2 differenceValue = Vector3.zero;
    /// <summary>
    /// Resting local position of the current page; nothing in this class assigns it, so it stays at
    /// zero.
    /// </summary>
    Vector2 orgPos = Vector3.zero;
    List<GameObject> listDotObj = new List<GameObject>();
    Vector2 dragStartPos = Vector3.zero;
    Vector2 startPos = Vector2.zero;
    public float returnTime = 0.5f;

    void Start()
    {
        if (listObj == null)
        {
            return;
        }
        for (int i = 0; i < listObj.Count; i++)
        {
            if (i == 0)
            {
                listObj[i].SetActive(true);
            }
            else
            {
                listObj[i].SetActive(false);
            }

            // A dot is made only when the children run out, so existing dots are reused.
            if (i == dotTrans.childCount)
            {
                Instantiate(dotObj, dotTrans);
            }
            if (!listDotObj.Contains(dotTrans.GetChild(i).gameObject))
            {
                listDotObj.Insert(i, dotTrans.GetChild(i).gameObject);
            }
        }

        UpdateDotDisplay();
    }

    void UpdateDotDisplay()
    {
        for (int i = 0; i < listDotObj.Count; i++)
        {
            // The highlighted dot follows the current page's sibling index, not its list position,
            // so each dot stays with its page while the list rotates.
            if (i == listObj[0].transform.GetSiblingIndex())
            {
                listDotObj[i].GetComponent<Image>().color = Color.black;
            }
            else
            {
                listDotObj[i].GetComponent<Image>().color = Color.white;
            }
        }
    }

    void Update()
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isMoving)
        {
            return;
        }
        if (listObj.Count < 2)
        {
            return;
        }
        //获取拖动开始的位置
        dragStartPos = eventData.position;
        isDragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isDragging)
        {
            return;
        }
        differenceValue = eventData.position - dragStartPos;
        listObj[0].transform.localPosition = orgPos + new Vector2(differenceValue.x, 0);

        // A negative x means a leftward drag, which pulls in the next page from the right;
        // otherwise the last page slides in from the left.
        if (differenceValue.x < 0)
        {
            listObj[1].SetActive(true);
            listObj[1].transform.localPosition = rightStartPos + new Vector2(differenceValue.x, 0);
            moveObj = listObj[1];
            startPos = rightStartPos;
        }
        else
        {
            listObj[listObj.Count - 1].SetActive(true);
            listObj[listObj.Count - 1].transform.localPosition = leftStartPos + new Vector2(differenceValue.x, 0);
            moveObj = listObj[listObj.Count - 1];
            startPos = leftStartPos;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isDragging)
        {
            return;
        }
        isDragging = false;
        // 移动的距离不够  回去
        if (Mathf.Abs(differenceValue.x) < responseDis)
        {
            Debug.Log("移动的距离不够  回去");
            moveObj.transform.DOLocalMove(startPos, returnTime);
            listObj[0].transform.DOLocalMove(orgPos, returnTime);
        }
        else
        {
            Move();
        }
    }

    void Move()
    {
        isMoving = true;
        // The outgoing page heads to the mirror of the incoming page's start, which is off the
        // opposite side.
        listObj[0].transform.DOLocalMove(-startPos, returnTime);
        moveObj.transform.DOLocalMove(orgPos, returnTime).OnComplete(() => { isMoving = false; });

        // For [A,B,C] after a left swipe, A moves to the end giving [B,C,A], and re-inserting B at
        // 0 keeps that order; after a right swipe, C is taken out and put first, giving [C,A,B].
        if (differenceValue.x < 0)
        {
            listObj.Add(listObj[0]);
            listObj.RemoveAt(0);
        }

        listObj.Remove(moveObj);
        listObj.Insert(0, moveObj);

        UpdateDotDisplay();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnBtnLeft()
    {
        if (isMoving)
        {
            return;
        }

        // Move reads only the sign of differenceValue.x, so 1 stands for a rightward swipe that
        // brings the last page in from the left.
        differenceValue.x = 1;
        startPos = leftStartPos;
        listObj[listObj.Count - 1].transform.localPosition = leftStartPos;
        listObj[listObj.Count - 1].SetActive(true);
        moveObj = listObj[listObj.Count - 1];
        Move();
    }    
    public void OnBtnRight()
    {
        if (isMoving)
        {
            return;
        }

        differenceValue.x = -1;
        startPos = rightStartPos;
        listObj[1].transform.localPosition = rightStartPos;
        listObj[1].SetActive(true);
        moveObj = listObj[1];
        Move();
    }

    public void OnBtnOpenPanel()
    {
        AnimTool.instance.ScaleOpen(gameObject.transform.parent.gameObject, 0.1f);
    }

    public void OnBtnClosePanel()
    {
        AnimTool.instance.ScaleClose(gameObject.transform.parent.gameObject, 0.2f);
    }



}
