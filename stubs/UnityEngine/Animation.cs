// Stand-in for Unity's legacy Animation (Unity engine): named clips with lengths only, no
// keyframes. Playing states advance their time by deltaTime * speed; a Loop state wraps, any
// other stops and rewinds to 0 at its end.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Loop = 2,
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time;
        public float speed = 1f;
        public WrapMode wrapMode;
        public int layer;
        public bool enabled;
        public List<Transform> mixingTransforms = new List<Transform>();

        public float length
        {
            get { return clip.length; }
        }

        /// <summary>
        /// The transforms are only listed. No blending reads them, whereas Unity limits the state
        /// to them.
        /// </summary>
        public void AddMixingTransform(Transform mix)
        {
            mixingTransforms.Add(mix);
        }

        internal AnimationState Copy()
        {
            AnimationState copy = (AnimationState)MemberwiseClone();
            copy.mixingTransforms = new List<Transform>(mixingTransforms);
            return copy;
        }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                m_states.TryGetValue(name, out state);
                return state;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = new AnimationState();
            state.clip = clip;
            state.name = newName;
            m_states[newName] = state;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = this[name];
            return state == null ? null : state.clip;
        }

        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null)
            {
                Debug.LogError("Cannot play " + name + ": this animation has no clip by that name");
                return false;
            }
            foreach (AnimationState other in m_states.Values)
            {
                if (other != state && other.layer == state.layer)
                {
                    other.enabled = false;
                    other.time = 0f;
                }
            }
            state.enabled = true;
            return true;
        }

        /// <summary>
        /// This switches at once like Play, whereas Unity fades the weights over time.
        /// </summary>
        public void CrossFade(string name)
        {
            Play(name);
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.enabled;
        }

        public void Stop()
        {
            foreach (AnimationState state in m_states.Values)
            {
                state.enabled = false;
                state.time = 0f;
            }
        }

        internal override void EngineUpdate()
        {
            foreach (AnimationState state in m_states.Values)
            {
                if (!state.enabled)
                {
                    continue;
                }
                state.time += Time.deltaTime * state.speed;
                if (state.time >= state.length)
                {
                    if (state.wrapMode == WrapMode.Loop && state.length > 0f)
                    {
                        state.time %= state.length;
                    }
                    else
                    {
                        state.enabled = false;
                        state.time = 0f;
                    }
                }
            }
        }
    }
}
