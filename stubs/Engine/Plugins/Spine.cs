// Stand-in for the Spine runtime (Spine, Spine.Unity): plain skeletons keeping the current animation per track; nothing drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class Animation
    {
        /// <summary>Every animation here lasts this long (there is no skeleton data to read a length from).</summary>
        internal const float FixedDuration = 0.5f;

        public Animation(string name, float duration) { Name = name; Duration = duration; }

        public string Name { get; private set; }

        public float Duration { get; private set; }
    }

    public class TrackEntry
    {
        internal TrackEntry next;
        internal float delay;
        internal bool completed;

        public int TrackIndex { get; internal set; }

        public Animation Animation { get; internal set; }

        public bool Loop { get; set; }

        /// <summary>Seconds this entry has played.</summary>
        public float TrackTime { get; internal set; }

        /// <summary>Raised once when a non-looping animation has played its duration.</summary>
        public event TrackEntryDelegate Complete;

        internal void OnComplete() { if (Complete != null) Complete(this); }
    }

    public class Skeleton
    {
        /// <summary>Nothing is drawn, so the skin is not kept.</summary>
        public void SetSkin(string skinName) { }
    }

    /// <summary>Current entry per track, advanced by Host.Tick while its owner is active and enabled.</summary>
    public class AnimationState
    {
        private static readonly List<AnimationState> s_Live = new List<AnimationState>();
        private readonly SortedDictionary<int, TrackEntry> m_Tracks = new SortedDictionary<int, TrackEntry>();
        private readonly Behaviour m_Owner;

        /// <summary>The component this state belongs to (a clone that copied the reference builds its own).</summary>
        internal Behaviour Owner { get { return m_Owner; } }

        static AnimationState()
        {
            Host.Tick += UpdateAll;
            Host.Resetting += s_Live.Clear;
        }

        internal AnimationState(Behaviour owner)
        {
            m_Owner = owner;
            s_Live.Add(this);
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry e;
            return m_Tracks.TryGetValue(trackIndex, out e) ? e : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry e = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName, Animation.FixedDuration), Loop = loop };
            m_Tracks[trackIndex] = e;
            return e;
        }

        /// <summary>
        /// Queues an empty animation that clears the track: after delay seconds of the current entry, or when its
        /// animation ends if delay is 0 or less (the end of the current loop for a looping one); at once on an empty track.
        /// </summary>
        public TrackEntry AddEmptyAnimation(int trackIndex, float mixDuration, float delay)
        {
            TrackEntry empty = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation("<empty>", 0f) };
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null)
                return empty;
            float d = current.Animation.Duration;
            empty.delay = delay > 0f ? delay : current.Loop ? d * (1 + (int)(current.TrackTime / d)) : System.Math.Max(d, current.TrackTime);
            current.next = empty;
            return empty;
        }

        private static void UpdateAll()
        {
            float dt = Time.deltaTime;
            foreach (AnimationState s in s_Live.ToArray())
            {
                if (s.m_Owner == null)
                    s_Live.Remove(s);
                else if (s.m_Owner.isActiveAndEnabled)
                    s.Update(dt);
            }
        }

        private void Update(float dt)
        {
            foreach (TrackEntry e in new List<TrackEntry>(m_Tracks.Values))
            {
                e.TrackTime += dt;
                if (!e.Loop && !e.completed && e.TrackTime >= e.Animation.Duration)
                {
                    e.completed = true;
                    e.OnComplete();
                }
                if (e.next != null && e.TrackTime >= e.next.delay && GetCurrent(e.TrackIndex) == e)
                    m_Tracks.Remove(e.TrackIndex);
            }
        }
    }
}

namespace Spine.Unity
{
    /// <summary>Skeleton data placeholder, as Resources.Load gives it.</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName = "default";

        [System.NonSerialized] public Skeleton skeleton;

        public Skeleton Skeleton { get { return skeleton; } }

        public virtual void Awake() { Initialize(false); }

        /// <summary>True once this component built its own skeleton.</summary>
        protected virtual bool IsValid { get { return skeleton != null; } }

        /// <summary>Builds the skeleton; overwrite rebuilds an existing one.</summary>
        public virtual void Initialize(bool overwrite)
        {
            if (IsValid && !overwrite)
                return;
            skeleton = new Skeleton();
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        [System.NonSerialized] public Spine.AnimationState state;
        public bool loop;

        public Spine.AnimationState AnimationState { get { return state; } }

        protected override bool IsValid { get { return base.IsValid && state != null && state.Owner == this; } }

        public override void Initialize(bool overwrite)
        {
            if (IsValid && !overwrite)
                return;
            base.Initialize(overwrite);
            state = new Spine.AnimationState(this);
        }

        public static SkeletonAnimation AddToGameObject(GameObject gameObject, SkeletonDataAsset skeletonDataAsset)
        {
            SkeletonAnimation anim = gameObject.AddComponent<SkeletonAnimation>();
            anim.skeletonDataAsset = skeletonDataAsset;
            anim.Initialize(true);
            return anim;
        }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName = "default";
        public string startingAnimation;
        public bool startingLoop;
        /// <summary>Kept only: nothing is animated here.</summary>
        public float timeScale = 1f;

        private Skeleton m_Skeleton;
        private Spine.AnimationState m_State;

        public Skeleton Skeleton { get { return m_Skeleton; } }

        public Spine.AnimationState AnimationState { get { return m_State; } }

        public virtual void Awake() { Initialize(false); }

        /// <summary>Builds the skeleton and a fresh state playing startingAnimation; overwrite rebuilds.</summary>
        public void Initialize(bool overwrite)
        {
            if (m_Skeleton != null && m_State != null && m_State.Owner == this && !overwrite)
                return;
            m_Skeleton = new Skeleton();
            m_State = new Spine.AnimationState(this);
            if (!string.IsNullOrEmpty(startingAnimation))
                m_State.SetAnimation(0, startingAnimation, startingLoop);
        }
    }
}
