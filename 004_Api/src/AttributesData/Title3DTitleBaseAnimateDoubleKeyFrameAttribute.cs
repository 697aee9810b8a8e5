/*
 * Keeps a list of keyframes in seconds in step with an animated track of one double, which each
 * subclass supplies through GetKeyframeValue. The track holds times normalised by the duration, so
 * every member divides list times by duration on the way in and multiplies track times by it on
 * the way out: with duration 8, a list time of 2 s is track time 0.25. AddKeyframe and
 * MoveKeyframe change the track and LoadKeyFrames rebuilds list entries from it. Interpolate is
 * the one member that passes its time to the track as it is.
 */
using Title3DAdapter;

namespace Api.AttributesData
{
    /// <summary>
    /// Base for the keyframe attributes over a track of one double (character and line space).
    /// </summary>
    public abstract class Title3DTitleBaseAnimateDoubleKeyFrameAttribute : Title3DTitleBaseKeyFrameAttribute
    {
        public Title3DTitleBaseAnimateDoubleKeyFrameAttribute(Title3DRenderTarget tTitle3DRenderTarget, double duration)
            : base(tTitle3DRenderTarget, duration) { }

        /// <summary>
        /// Each member below calls this again rather than keeping the track, and Interpolate calls
        /// it twice, once for the count and once for the value.
        /// </summary>
        protected abstract AnimateDoubleValue GetKeyframeValue();

        /// <summary>
        /// A double replaces any keyframe at the same normalised time; null lists the track's value
        /// at that time without touching the track.
        /// </summary>
        public override void AddKeyframe(double time, object value, double duration)
        {
            AnimateDoubleValue animateDoubleValue = GetKeyframeValue();
            // Any other value is ignored, with no track change and no list entry, and a boxed int
            // is not a double here. A duration of 0 gives an infinite or NaN track time, not an
            // exception.
            if (value is double)
            {
                int count = animateDoubleValue.GetKeyframeCount();
                for (int i = 0; i < count; i++)
                {
                    // Times are matched exactly here, while MoveKeyframe allows a gap of
                    // MinDoubleGab. The loop stops after the first match because removing a
                    // keyframe shifts the indexes.
                    if (animateDoubleValue.GetKeyframe((uint)i).Time.Equals(time / duration))
                    {
                        animateDoubleValue.RemoveKeyframe(animateDoubleValue.GetKeyframe((uint)i));
                        break;
                    }
                }
                animateDoubleValue.CreateKeyframe(time / duration).SetDouble((double)value);
                // The list entry keeps the time in seconds, but its value is read back from the
                // track at the normalised time.
                KeyframeList.Add(CreateKeyframe(time, animateDoubleValue.Interpolate(time / duration), duration));
            }
            else if (value == null)
            {
                KeyframeList.Add(CreateKeyframe(time, animateDoubleValue.Interpolate(time / duration), duration));
            }
        }

        /// <summary>
        /// The track's value at a normalised time, 0 while it has no keyframes.
        /// </summary>
        public override object Interpolate(double time)
        {
            double value = 0d;
            if (GetKeyframeValue().GetKeyframeCount() > 0)
            {
                // The time goes to the track unchanged, so callers pass a normalised time and not
                // seconds.
                value = GetKeyframeValue().Interpolate(time).GetDouble();
            }
            return value;
        }

        protected override void LoadKeyFrames(Title3DRenderTarget title3DRenderTarget, double duration)
        {
            LoadKeyframeList(GetKeyframeValue(), duration);
        }

        protected override void MoveKeyframe(KeyFrameValue keyframeValue)
        {
            AnimateDoubleValue animateDoubleValue = GetKeyframeValue();
            int count = animateDoubleValue.GetKeyframeCount();
            for (int i = 0; i < count; i++)
            {
                // Finds the keyframe at the entry's previous time and moves it to its new time,
                // both normalised. For example, PreTime 3, Time 5 and Duration 10 move the
                // keyframe near 0.3 to 0.5. If no keyframe lies within MinDoubleGab, nothing
                // moves.
                if (System.Math.Abs(animateDoubleValue.GetKeyframe((uint)i).Time - keyframeValue.PreTime / keyframeValue.Duration) < MinDoubleGab)
                {
                    animateDoubleValue.MoveKeyframe(animateDoubleValue.GetKeyframe((uint)i), keyframeValue.Time / keyframeValue.Duration);
                    break;
                }
            }
        }

        protected override void LoadKeyframeList(object value, double duration)
        {
            if (value is AnimateDoubleValue)
            {
                AnimateDoubleValue animateDoubleValue = (AnimateDoubleValue)value;
                int count = animateDoubleValue.GetKeyframeCount();
                for (int i = 0; i < count; i++)
                {
                    double time = animateDoubleValue.GetKeyframe((uint)i).Time;
                    // Each value is read by interpolating at that keyframe's own track time.
                    KeyframeList.Add(CreateKeyframe(time * duration, animateDoubleValue.Interpolate(time), duration));
                }
            }
        }
    }
}
