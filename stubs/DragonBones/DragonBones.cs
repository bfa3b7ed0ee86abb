// Stand-in for the DragonBones runtime for Unity: no bones are drawn. An armature component's
// animation advances each frame; every animation lasts 1 s a loop (there is no art here), and
// playTimes <= 0 loops it. ReplaceSlotDisplay sets the slot's texture.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        Animation _animation;
        public Armature armature = new Armature();

        public Animation animation => _animation ??= new Animation(this);

        void Update() => animation.Advance(Time.deltaTime);

        internal override void OnCloned()
        {
            base.OnCloned();
            _animation = null;
            armature = new Armature(armature.slots.Keys.ToArray());
        }

        internal override string Describe() =>
            string.Concat(armature.slots.Values.Where(s => s.texture).Select(s => $"{s.name}={s.texture.name} "))
            + (animation.isPlaying ? "playing " + animation.lastAnimationName : "stopped");
    }

    public class Animation
    {
        readonly UnityArmatureComponent owner;
        public float timeScale = 1;
        public AnimationState lastAnimationState { get; private set; }
        public string lastAnimationName => lastAnimationState?.name;
        public bool isPlaying => lastAnimationState != null && lastAnimationState.isPlaying;
        public bool isCompleted => lastAnimationState != null && lastAnimationState.isCompleted;

        internal Animation(UnityArmatureComponent owner) { this.owner = owner; }

        /// <summary>
        /// Play only records a new state and prints it. In DragonBones, by contrast, playTimes -1
        /// takes the play count from the animation's data.
        /// </summary>
        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            lastAnimationState = new AnimationState { name = animationName, playTimes = playTimes };
            Engine.Print($"armature {owner.name} plays {animationName} {(playTimes > 0 ? "x" + playTimes : "loop")}");
            return lastAnimationState;
        }

        /// <summary>
        /// The name is ignored and the last state stops for good. DragonBones instead pauses the
        /// named state, or all states when the name is null.
        /// </summary>
        public void Stop(string animationName = null)
        {
            if (lastAnimationState != null)
                lastAnimationState.stopped = true;
        }

        internal void Advance(float deltaTime)
        {
            if (isPlaying)
                lastAnimationState.Advance(deltaTime * timeScale);
        }
    }

    public class AnimationState
    {
        public string name;
        public int playTimes;
        public float timeScale = 1;
        public float totalTime => 1;
        internal bool stopped;
        float elapsed;

        /// <summary>The time within the current loop.</summary>
        public float currentTime => isCompleted ? totalTime : elapsed % totalTime;
        public bool isCompleted => playTimes > 0 && elapsed >= playTimes * totalTime - 1e-4f;
        public bool isPlaying => !stopped && !isCompleted;

        internal void Advance(float deltaTime) => elapsed += deltaTime * timeScale;
    }

    public class Slot
    {
        public string name;
        public Texture2D texture;
    }

    public class Armature
    {
        internal readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        /// <summary>The host names the slots that the armature's art would hold.</summary>
        public Armature(params string[] slotNames)
        {
            foreach (var name in slotNames)
                slots[name] = new Slot { name = name };
        }

        public Slot GetSlot(string name) => slots.TryGetValue(name, out var slot) ? slot : null;
    }

    public class UnityFactory
    {
        public static UnityFactory factory { get; } = new UnityFactory();

        public void ReplaceSlotDisplay(string dragonBonesName, string armatureName, string slotName, string displayName,
            Slot slot, Texture2D texture, Material material, bool isUGUI = false, int displayIndex = -1) => slot.texture = texture;
    }
}
