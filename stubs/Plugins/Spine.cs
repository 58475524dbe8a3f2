// Stand-in for the Spine runtime (spine-csharp and spine-unity, 2.x layout): skeleton data holds slots
// and named animations of set durations; SkeletonAnimation plays one animation by name and advances
// it each frame. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name { get; private set; }
        public float duration;

        public Animation(string name, float duration)
        {
            Name = name;
            this.duration = duration;
        }
    }

    public class SkeletonData
    {
        public readonly List<Animation> Animations = new List<Animation>();
        public readonly List<SlotData> Slots = new List<SlotData>();

        /// <summary>Null when there is no animation of that name.</summary>
        public Animation FindAnimation(string animationName) { return Animations.FirstOrDefault(a => a.Name == animationName); }
    }

    public class SlotData
    {
        public string Name { get; private set; }
        public SlotData(string name) { Name = name; }
    }

    public class Slot
    {
        public SlotData Data { get; private set; }
        public Attachment attachment;
        public Slot(SlotData data) { Data = data; }
        public override string ToString() { return Data.Name; }
    }

    public class Skeleton
    {
        public readonly List<Slot> Slots;
        public Skeleton(SkeletonData data) { Slots = data.Slots.Select(d => new Slot(d)).ToList(); }
        public Slot FindSlot(string slotName) { return Slots.FirstOrDefault(s => s.Data.Name == slotName); }
    }

    public abstract class Attachment
    {
        public string Name { get; private set; }
        protected Attachment(string name) { Name = name; }
    }

    public class RegionAttachment : Attachment
    {
        public object RendererObject;
        public RegionAttachment(string name) : base(name) { }
    }

    public class MeshAttachment : Attachment
    {
        public object RendererObject;
        public MeshAttachment(string name) : base(name) { }
    }

    public class SkinnedMeshAttachment : Attachment
    {
        public object RendererObject;
        public SkinnedMeshAttachment(string name) : base(name) { }
    }

    public class AtlasPage
    {
        public object rendererObject;
    }

    public class AtlasRegion
    {
        public AtlasPage page;
    }
}

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public List<Spine.Slot> submeshSeparatorSlots = new List<Spine.Slot>();
        public Spine.Skeleton skeleton;

        public virtual void Awake() { Reset(); }

        /// <summary>Builds the skeleton anew from the asset's data.</summary>
        public virtual void Reset()
        {
            skeleton = skeletonDataAsset == null ? null : new Spine.Skeleton(skeletonDataAsset.GetSkeletonData(false));
        }
    }
}

public class SkeletonDataAsset : ScriptableObject
{
    public float defaultMix;
    public RuntimeAnimatorController controller;
    readonly Spine.SkeletonData skeletonData = new Spine.SkeletonData();

    /// <summary>
    /// The quiet flag is ignored, and each call returns the same data object, which stays empty
    /// unless code fills it; spine-unity's asset parses the exported skeleton file here.
    /// </summary>
    public Spine.SkeletonData GetSkeletonData(bool quiet) { return skeletonData; }
}

public class SkeletonAnimation : Spine.Unity.SkeletonRenderer
{
    public float timeScale = 1;
    public bool loop;
    string animationName;

    /// <summary>Seconds into the current animation.</summary>
    public float AnimationTime { get; private set; }

    /// <summary>Setting another name starts that animation from its beginning.</summary>
    public string AnimationName
    {
        get { return animationName; }
        set
        {
            if (animationName == value) return;
            animationName = value;
            AnimationTime = 0;
        }
    }

    /// <summary>
    /// Only the clock moves: nothing is posed, and the time runs past the duration even with loop
    /// set, where spine-unity would apply the animation and loop it.
    /// </summary>
    public virtual void Update() { AnimationTime += Time.deltaTime * timeScale; }

    public override void Reset()
    {
        base.Reset();
        AnimationTime = 0;
    }
}
