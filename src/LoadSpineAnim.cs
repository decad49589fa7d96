/*
 * Deactivates its object once the SkeletonAnimation on it reports that a track entry has
 * completed.
 */
using UnityEngine;
using DG.Tweening;
using Spine;
using Spine.Unity;

public class LoadSpineAnim : MonoBehaviour
{
    bool isInit;
    SkeletonAnimation tempSpin;
    private void OnEnable()
    {
        // isInit makes CloseLoad subscribe only on the first enable.
        if (!isInit)
        {
            GetComponent<SkeletonAnimation>().AnimationState.Complete += CloseLoad;
            isInit = true;
        }
    }

    /// <summary>
    /// Runs for a completed entry on any track.
    /// </summary>
    private void CloseLoad(TrackEntry entry)
    {
        Debug.LogError(" 关闭 LOAD 动画  ");
        this.gameObject.SetActive(false);
    }
}
