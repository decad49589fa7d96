/*
 * A component with empty Start and Update, so attaching it changes nothing.
 */
using UnityEngine;
using DG.Tweening;
//章节并没有真正启用
public class ChapterBonus : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
