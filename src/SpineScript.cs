/*
 * After the first animation on the SkeletonGraphic finishes, queues the looping "XH" animation on
 * track 0, and isStart keeps later completions from queuing it again.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpineScript : MonoBehaviour
{
    SkeletonGraphic sg;
    bool isStart;

    // Start is called before the first frame update
    void Start()
    {
        sg = GetComponent<SkeletonGraphic>();
        sg.AnimationState.Complete += OnAnimComplete;
        sg.AnimationState.Event += OnAnimEvent;
    }

    //spine播放完成回调
    public void OnAnimComplete(TrackEntry entry)
    {
        if (!isStart)
        {
            isStart = true;
            sg.AnimationState.AddAnimation(0, "XH", true, 0f);
        }
    }

    //spine事件回调
    public void OnAnimEvent(TrackEntry trackEntry, Event e)
    {
    }
}
