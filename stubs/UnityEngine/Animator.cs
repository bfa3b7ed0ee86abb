// Stand-in for UnityEngine's Animator and ParticleSystem. No clip is played: the Animator prints
// and keeps its bools and triggers, and hands each change to whatever the host hooked to it, as a
// clip's animation events would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>The host's stand-in for the clips' animation events: parameter and value.</summary>
        public event Action<string, bool> changed;

        public static int StringToHash(string name)
        {
            int hash = name.GetHashCode();
            names[hash] = name;
            return hash;
        }

        public void SetBool(int id, bool value) => SetBool(names[id], value);

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            Engine.Print($"animator {gameObject.name} {name} = {value}");
            changed?.Invoke(name, value);
        }

        public void SetTrigger(string name)
        {
            Engine.Print($"animator {gameObject.name} trigger {name}");
            changed?.Invoke(name, true);
        }

        internal override string Describe() =>
            bools.Count == 0 ? null : "animator " + string.Join(" ", bools.Select(b => $"{b.Key}={b.Value}"));
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        internal override string Describe() => isPlaying ? "particle playing" : null;
    }
}
