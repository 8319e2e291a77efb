// Stand-in for the Unity engine: AnimationCurve and Keyframe.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        readonly List<Keyframe> list = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            foreach (Keyframe k in keys) AddKey(k);
        }

        public Keyframe[] keys
        {
            get { return list.ToArray(); }
            set { list.Clear(); foreach (Keyframe k in value) AddKey(k); }
        }

        /// <summary>
        /// A key added by time and value gets flat, zero tangents in this stub, unlike Unity, which
        /// computes smooth tangents for it.
        /// </summary>
        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int AddKey(Keyframe key)
        {
            int i = list.FindIndex(k => k.time >= key.time);
            if (i >= 0 && list[i].time == key.time) return -1;
            if (i < 0) i = list.Count;
            list.Insert(i, key);
            return i;
        }

        // Hermite interpolation with the keys' tangents; clamped to the end values outside the keys.
        public float Evaluate(float time)
        {
            if (list.Count == 0) return 0f;
            if (time <= list[0].time) return list[0].value;
            if (time >= list[list.Count - 1].time) return list[list.Count - 1].value;
            int i = 1;
            while (list[i].time < time) i++;
            Keyframe a = list[i - 1], b = list[i];
            float dt = b.time - a.time;
            float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt
                + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
        }
    }
}
