// Stand-in for the native Title3DAdapter engine: keyframe tracks kept in memory, times normalised
// to 0..1, linear between neighbours and held at the ends. Not the engine.
using System.Collections.Generic;

namespace Title3DAdapter
{
    public class DoubleKeyframe : DoubleValue, IKeyframeValue
    {
        public double Time { get; internal set; }
    }

    public class Double3Keyframe : Double3Value, IKeyframeValue
    {
        public double Time { get; internal set; }
    }

    /// <summary>
    /// Keyframes in time order, at most one at each time, with the value the track has while it
    /// holds none. A new keyframe replaces the one at its time.
    /// </summary>
    public abstract class AnimateValue<TKeyframe> where TKeyframe : IKeyframeValue
    {
        private readonly List<TKeyframe> _keyframes = new List<TKeyframe>();

        public int GetKeyframeCount() { return _keyframes.Count; }

        public TKeyframe GetKeyframe(uint index) { return _keyframes[(int)index]; }

        public void RemoveKeyframe(TKeyframe keyframe) { _keyframes.Remove(keyframe); }

        public void MoveKeyframe(TKeyframe keyframe, double time)
        {
            _keyframes.Remove(keyframe);
            SetTime(keyframe, time);
            Insert(keyframe);
        }

        protected abstract void SetTime(TKeyframe keyframe, double time);

        protected TKeyframe Insert(TKeyframe keyframe)
        {
            _keyframes.RemoveAll(k => k.Time == keyframe.Time);
            int index = _keyframes.FindIndex(k => k.Time > keyframe.Time);
            _keyframes.Insert(index < 0 ? _keyframes.Count : index, keyframe);
            return keyframe;
        }

        /// <summary>
        /// The keyframes on either side of a time and the weight of the later one; false when
        /// there are none.
        /// </summary>
        protected bool FindNeighbours(double time, out TKeyframe before, out TKeyframe after, out double weight)
        {
            before = after = default(TKeyframe);
            weight = 0;
            if (_keyframes.Count == 0)
            {
                return false;
            }
            int index = _keyframes.FindIndex(k => k.Time >= time);
            before = index <= 0 ? _keyframes[index < 0 ? _keyframes.Count - 1 : 0] : _keyframes[index - 1];
            after = index <= 0 ? before : _keyframes[index];
            if (after.Time > before.Time)
            {
                weight = (time - before.Time) / (after.Time - before.Time);
            }
            return true;
        }
    }

    public class AnimateDoubleValue : AnimateValue<DoubleKeyframe>
    {
        private readonly double _value;

        public AnimateDoubleValue(double value) { _value = value; }

        public DoubleKeyframe CreateKeyframe(double time)
        {
            var keyframe = new DoubleKeyframe { Time = time };
            keyframe.SetDouble(Interpolate(time).GetDouble());
            return Insert(keyframe);
        }

        public DoubleValue Interpolate(double time)
        {
            var result = new DoubleValue();
            result.SetDouble(_value);
            if (FindNeighbours(time, out DoubleKeyframe before, out DoubleKeyframe after, out double weight))
            {
                result.SetDouble(before.GetDouble() + (after.GetDouble() - before.GetDouble()) * weight);
            }
            return result;
        }

        protected override void SetTime(DoubleKeyframe keyframe, double time) { keyframe.Time = time; }
    }

    public class AnimateDouble3Value : AnimateValue<Double3Keyframe>
    {
        private readonly double _x, _y, _z;

        public AnimateDouble3Value(double x, double y, double z) { _x = x; _y = y; _z = z; }

        public Double3Keyframe CreateKeyframe(double time)
        {
            var keyframe = new Double3Keyframe { Time = time };
            double x = 0, y = 0, z = 0;
            Interpolate(time).GetDouble3(ref x, ref y, ref z);
            keyframe.SetDouble3(x, y, z);
            return Insert(keyframe);
        }

        public Double3Value Interpolate(double time)
        {
            var result = new Double3Value();
            result.SetDouble3(_x, _y, _z);
            if (FindNeighbours(time, out Double3Keyframe before, out Double3Keyframe after, out double weight))
            {
                double x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0;
                before.GetDouble3(ref x1, ref y1, ref z1);
                after.GetDouble3(ref x2, ref y2, ref z2);
                result.SetDouble3(x1 + (x2 - x1) * weight, y1 + (y2 - y1) * weight, z1 + (z2 - z1) * weight);
            }
            return result;
        }

        protected override void SetTime(Double3Keyframe keyframe, double time) { keyframe.Time = time; }
    }
}
