using System.Windows;

namespace Api.AttributesData
{
    /// <summary>
    /// Keyframed rotation attribute over the render target's rotation track, whose keyframe times
    /// are fractions of the title length. AddKeyframe, MoveKeyframe and EnableDisableKeyframe
    /// divide an editor time by the duration before using the track. Interpolate passes its time
    /// through as given. Each added keyframe also gets an entry in the base class's KeyframeList,
    /// and LoadKeyFrames fills that list from the existing track through the base LoadKeyframeList.
    /// </summary>
    public class Title3DTitleOrientationKeyFrameAttribute : Title3DTitleBaseAnimateDouble3ValueKeyFrameAttribute
    {
        public Title3DTitleOrientationKeyFrameAttribute(Title3DAdapter.Title3DRenderTarget tTitle3DRenderTarget, double duration)
            : base(tTitle3DRenderTarget, duration)
        {

        }

        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_Orientation_String"] as string;
            }
        }

        /// <summary>
        /// Only DoubleThreeValue input is handled; any other value is ignored.
        /// </summary>
        public override void AddKeyframe(double time, object value, double duration)
        {
            if (value is DoubleThreeValue)
            {
                DoubleThreeValue doubleThreeValue = (DoubleThreeValue)value;
                Title3DAdapter.AnimateDouble3Value animateDouble3Value = Title3DRenderTarget.GetRotate();
                int count = animateDouble3Value.GetKeyframeCount();
                // A keyframe at exactly the same normalised time is removed first. Setting a value
                // at 2 of 8 therefore replaces the keyframe at 0.25 rather than adding a second
                // one. The match uses exact equality, not MinDoubleGab.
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
                // The list entry keeps the unnormalised time and the value read back from the
                // track, not the input object.
                KeyframeList.Add(CreateKeyframe(time, animateDouble3Value.Interpolate(time / duration), duration));
            }
        }

        public override object Interpolate(double time)
        {
            double value1 = 0d;
            double value2 = 0d;
            double value3 = 0d;
            // With no keyframes, rotation reads as 0, 0, 0 instead of querying an empty track.
            if (Title3DRenderTarget.GetRotate().GetKeyframeCount() > 0)
            {
                // The time reaches the track unchanged, so callers pass a time already in the
                // track's fractional scale.
                Title3DRenderTarget.GetRotate().Interpolate(time)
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
        /// Reads the track from the target passed in, not from the Title3DRenderTarget property.
        /// </summary>
        protected override void LoadKeyFrames(Title3DAdapter.Title3DRenderTarget title3DRenderTarget, double duration)
        {
            Title3DAdapter.AnimateDouble3Value animateDouble3Value = title3DRenderTarget.GetRotate();
            LoadKeyframeList(animateDouble3Value, duration);
        }

        protected override void MoveKeyframe(KeyFrameValue keyframeValue)
        {
            Title3DAdapter.AnimateDouble3Value animateDouble3Value = Title3DRenderTarget.GetRotate();
            int count = animateDouble3Value.GetKeyframeCount();
            // Finds the track keyframe by its old time, PreTime/Duration, within MinDoubleGab,
            // which tolerates rounding. Only the first match moves, to Time/Duration. With PreTime
            // 3, Time 4 and Duration 8, it looks near 0.375 and moves to 0.5. If nothing matches,
            // the track is unchanged.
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
        /// A visible keyframe is recreated on the track from its stored value; a hidden one is
        /// removed by time within MinDoubleGab, so the track holds only visible keyframes.
        /// </summary>
        protected override void EnableDisableKeyframe(KeyFrameValue keyframeValue)
        {
            if (keyframeValue.IsVisible)
            {
                // A visible entry's Value must be a Double3Value; any other type makes this cast
                // throw.
                Title3DAdapter.Double3Value value = (Title3DAdapter.Double3Value)keyframeValue.Value;
                double value1 = 0d, value2 = 0d, value3 = 0d;
                value.GetDouble3(ref value1, ref value2, ref value3);
                Title3DRenderTarget.GetRotate().CreateKeyframe(keyframeValue.Time / keyframeValue.Duration).SetDouble3(value1, value2, value3);
            }
            else
            {
                Title3DAdapter.AnimateDouble3Value animateDouble3Value = Title3DRenderTarget.GetRotate();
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
