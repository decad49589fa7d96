/*
 * Shows two target objects once the Spine animation on this object's SkeletonGraphic completes;
 * Start subscribes to the animation state's Complete and Event callbacks.
 */
using UnityEngine;
public class Spineshijian : MonoBehaviour
{
    public GameObject Play;
    public GameObject Facebook;
    void Start()
    {
        Spine.Unity.SkeletonGraphic skeletonGraphic = GetComponent<Spine.Unity.SkeletonGraphic>();
        skeletonGraphic.AnimationState.Complete += OnAnimComplete;
        skeletonGraphic.AnimationState.Event += OnAnimEvent;
    }

    /// <summary>
    /// Fires on each completion of any track entry; a target that is not assigned is skipped.
    /// </summary>
    public void OnAnimComplete(Spine.TrackEntry entry)
    {
        if (Play != null)
        {
            Play.SetActive(true);
        }
        if (Facebook != null)
        {
            Facebook.SetActive(true);
        }
    }

    public void OnAnimEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
    }

}
