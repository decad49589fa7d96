// Stand-in for the Spine runtime (Spine, Spine.Unity): nothing is drawn. An AnimationState plays
// named animations on tracks; each animation lasts Animation.Duration (1 s of game time), raises
// Complete when it ends (every loop when looping), and AddAnimation queues the next one.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name { get; }
        public float Duration => 1f;
        public Animation(string name) { Name = name; }
    }

    /// <summary>A keyed event of an animation; the stand-in's animations have none.</summary>
    public class Event { }

    public delegate void TrackEntryDelegate(TrackEntry trackEntry);
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        /// <summary>While queued: seconds into the previous entry at which this one starts.</summary>
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public event TrackEntryDelegate Complete;
        internal void OnComplete() => Complete?.Invoke(this);
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly List<TrackEntry> queue = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            queue.RemoveAll(e => e.TrackIndex == trackIndex);
            return current[trackIndex] = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName), Loop = loop };
        }

        /// <summary>A delay of 0 or less counts from the end of the previous entry.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var last = queue.FindLast(e => e.TrackIndex == trackIndex);
            if (last == null && !current.TryGetValue(trackIndex, out last)) return SetAnimation(trackIndex, animationName, loop);
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName), Loop = loop };
            entry.Delay = delay > 0 ? delay : last.Animation.Duration + delay;
            queue.Add(entry);
            return entry;
        }

        public void Update(float delta)
        {
            foreach (var e in new List<TrackEntry>(current.Values))
            {
                float d = e.Animation.Duration, before = e.TrackTime;
                e.TrackTime += delta;
                if ((int)(e.TrackTime / d) > (int)(before / d) && (e.Loop || before < d))
                {
                    e.OnComplete();
                    Complete?.Invoke(e);
                }
                var next = queue.Find(q => q.TrackIndex == e.TrackIndex);
                if (next != null && current[e.TrackIndex] == e && e.TrackTime >= next.Delay)
                {
                    queue.Remove(next);
                    current[e.TrackIndex] = next;
                }
            }
        }
    }
}

namespace Spine.Unity
{
    /// <summary>
    /// Plays startingAnimation from Start and advances its AnimationState in Update, like the
    /// runtime's components.
    /// </summary>
    public class SkeletonRenderer : MonoBehaviour
    {
        public string startingAnimation;
        public bool startingLoop;
        [System.NonSerialized] Spine.AnimationState state;

        public Spine.AnimationState AnimationState => state ?? (state = new Spine.AnimationState());

        protected void Start()
        {
            if (!string.IsNullOrEmpty(startingAnimation)) AnimationState.SetAnimation(0, startingAnimation, startingLoop);
        }

        protected void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }

    public class SkeletonAnimation : SkeletonRenderer { }

    public class SkeletonGraphic : SkeletonRenderer { }
}
