using System.Windows;

namespace Api.AttributesData
{
    /// <summary>
    /// Keyframed position attribute over the render target's position track, which stores keyframe
    /// times as fractions of the duration. Editor times are divided by the duration whenever keys
    /// are added, moved, shown or hidden. Interpolate hands its time to the track untouched. Added
    /// keyframes are mirrored into the base KeyframeList, and LoadKeyFrames rebuilds that list from
    /// the target's existing position track.
    /// </summary>
    public class Title3DTitlePositionKeyFrameAttribute : Title3DTitleBaseAnimateDouble3ValueKeyFrameAttribute
    {
        public Title3DTitlePositionKeyFrameAttribute(Title3DAdapter.Title3DRenderTarget title3DRenderTarget, double duration)
            : base(title3DRenderTarget, duration)
        {

        }

        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_Position_String"] as string;
            }
        }

        public override void AddKeyframe(double time, object value, double duration)
        {
            // Values that are not DoubleThreeValue do nothing.
            if (value is DoubleThreeValue)
            {
                DoubleThreeValue doubleThreeValue = (DoubleThreeValue)value;
                Title3DAdapter.AnimateDouble3Value animateDouble3Value = Title3DRenderTarget.GetPosition();
                int count = animateDouble3Value.GetKeyframeCount();
                // Any keyframe at exactly this fraction is dropped before the new one is created,
                // so re-adding at 5 of 10 overwrites the key at 0.5. The test is exact equality,
                // not MinDoubleGab.
                for (int i = 0; i < count; i++)
                {
                    if (animateDouble3Value.GetKeyframe((uint)i).Time.Equals(time / duration))
                    {
                        animateDouble3Value.RemoveKeyframe(animateDouble3Value.GetKeyframe((uint)i));
                        break;
                    }
                }
                animateDouble3Value.CreateKeyframe(time / duration)
                    .SetDouble3(doubleThreeValue.value1, doubleThreeValue.value2, doubleThreeValue.value3);
                // The recorded value is what the track yields at that fraction after the write,
                // paired with the original time.
                KeyframeList.Add(CreateKeyframe(time, animateDouble3Value.Interpolate(time / duration), duration));
            }
        }

        public override object Interpolate(double time)
        {
            double value1 = 0d;
            double value2 = 0d;
            double value3 = 0d;
            // An empty track reads as the origin, 0, 0, 0.
            if (Title3DRenderTarget.GetPosition().GetKeyframeCount() > 0)
            {
                // No division by duration happens here, so the time given must already be a track
                // fraction.
                Title3DRenderTarget.GetPosition().Interpolate(time)
                    .GetDouble3(ref value1, ref value2, ref value3);
            }
            return new DoubleThreeValue()
            {
                value1 = value1,
                value2 = value2,
                value3 = value3
            };
        }

        /// <summary>
        /// Uses the target argument rather than the Title3DRenderTarget property.
        /// </summary>
        protected override void LoadKeyFrames(Title3DAdapter.Title3DRenderTarget title3DRenderTarget, double duration)
        {
            Title3DAdapter.AnimateDouble3Value animateDouble3Value = title3DRenderTarget.GetPosition();
            LoadKeyframeList(animateDouble3Value, duration);
        }

        protected override void MoveKeyframe(KeyFrameValue keyframeValue)
        {
            Title3DAdapter.AnimateDouble3Value animateDouble3Value = Title3DRenderTarget.GetPosition();
            int count = animateDouble3Value.GetKeyframeCount();
            // Matches the keyframe at PreTime/Duration within MinDoubleGab and moves the first
            // match to Time/Duration. For example, PreTime 2, Time 6 and Duration 10 moves the key
            // at 0.2 to 0.6. No match leaves the track as is.
            for (int i = 0; i < count; i++)
            {
                if (System.Math.Abs(animateDouble3Value.GetKeyframe((uint)i).Time - keyframeValue.PreTime / keyframeValue.Duration) < MinDoubleGab)
                {
                    animateDouble3Value.MoveKeyframe(animateDouble3Value.GetKeyframe((uint)i), keyframeValue.Time / keyframeValue.Duration);
                    break;
                }
            }
        }

        /// <summary>
        /// Visible keyframes are recreated from their stored Double3Value and hidden ones removed
        /// by time within MinDoubleGab.
        /// </summary>
        protected override void EnableDisableKeyframe(KeyFrameValue keyframeValue)
        {
            if (keyframeValue.IsVisible)
            {
                // Value must hold a Double3Value; another type fails this cast.
                Title3DAdapter.Double3Value value = (Title3DAdapter.Double3Value)keyframeValue.Value;
                double value1 = 0d, value2 = 0d, value3 = 0d;
                value.GetDouble3(ref value1, ref value2, ref value3);
                Title3DRenderTarget.GetPosition().CreateKeyframe(keyframeValue.Time / keyframeValue.Duration).SetDouble3(value1, value2, value3);
            }
            else
            {
                Title3DAdapter.AnimateDouble3Value animateDouble3Value = Title3DRenderTarget.GetPosition();
                int count = animateDouble3Value.GetKeyframeCount();
                for (int i = 0; i < count; i++)
                {
                    if (System.Math.Abs(animateDouble3Value.GetKeyframe((uint)i).Time - keyframeValue.Time / keyframeValue.Duration) < MinDoubleGab)
                    {
                        animateDouble3Value.RemoveKeyframe(animateDouble3Value.GetKeyframe((uint)i));
                        break;
                    }
                }
            }
        }
    }
}
