using System.Windows;

namespace Api.AttributesData
{
    /// <summary>
    /// Keyframed scale attribute over the render target's scale track, whose keyframe times are
    /// fractions of the duration. Unlike the position and rotation attributes in this folder, it
    /// overrides IsSupportKeyframe to report true. Adding, moving, showing and hiding keys divide
    /// editor times by the duration. Interpolate passes its time straight through. Added keys are
    /// also recorded in the base KeyframeList, and LoadKeyFrames rebuilds that list from the
    /// target's scale track.
    /// </summary>
    public class Title3DTitleScaleKeyFrameAttribute : Title3DTitleBaseAnimateDouble3ValueKeyFrameAttribute
    {

        public Title3DTitleScaleKeyFrameAttribute(Title3DAdapter.Title3DRenderTarget tTitle3DRenderTarget, double duration)
            : base(tTitle3DRenderTarget, duration)
        {

        }

        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_Scale_String"] as string;
            }
        }

        public override bool IsSupportKeyframe
        {
            get { return true; }
        }

        public override void AddKeyframe(double time, object value, double duration)
        {
            // Any value that is not a DoubleThreeValue is ignored.
            if (value is DoubleThreeValue)
            {
                DoubleThreeValue doubleThreeValue = (DoubleThreeValue)value;
                Title3DAdapter.AnimateDouble3Value animateDouble3Value = Title3DRenderTarget.GetScale();
                int count = animateDouble3Value.GetKeyframeCount();
                // A key at exactly time/duration is removed so the new value replaces it. For 1 of
                // 4 that fraction is 0.25. The comparison is exact rather than within
                // MinDoubleGab.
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
                // The entry holds the scale read back from the track at that fraction and the
                // unnormalised time.
                KeyframeList.Add(CreateKeyframe(time, animateDouble3Value.Interpolate(time / duration), duration));
            }
        }

        public override object Interpolate(double time)
        {
            double value1 = 0d;
            double value2 = 0d;
            double value3 = 0d;
            // When the track has no keys, scale reads as 0, 0, 0, not 1, 1, 1.
            if (Title3DRenderTarget.GetScale().GetKeyframeCount() > 0)
            {
                // The time is used as a track fraction without dividing by the duration.
                Title3DRenderTarget.GetScale().Interpolate(time)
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
        /// Reads from the target argument, not from Title3DRenderTarget.
        /// </summary>
        protected override void LoadKeyFrames(Title3DAdapter.Title3DRenderTarget title3DRenderTarget, double duration)
        {
            Title3DAdapter.AnimateDouble3Value animateDouble3Value = title3DRenderTarget.GetScale();
            LoadKeyframeList(animateDouble3Value, duration);
        }

        protected override void MoveKeyframe(KeyFrameValue keyframeValue)
        {
            Title3DAdapter.AnimateDouble3Value animateDouble3Value = Title3DRenderTarget.GetScale();
            int count = animateDouble3Value.GetKeyframeCount();
            // The first key within MinDoubleGab of PreTime/Duration moves to Time/Duration. With
            // PreTime 1, Time 3 and Duration 4, the key at 0.25 goes to 0.75. If none is close
            // enough, nothing moves.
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
        /// Visible keyframes are written back from their Double3Value; hidden ones are removed by
        /// normalised time within MinDoubleGab.
        /// </summary>
        protected override void EnableDisableKeyframe(KeyFrameValue keyframeValue)
        {
            if (keyframeValue.IsVisible)
            {
                // The stored Value must be a Double3Value for this cast to succeed.
                Title3DAdapter.Double3Value value = (Title3DAdapter.Double3Value)keyframeValue.Value;
                double value1 = 0d, value2 = 0d, value3 = 0d;
                value.GetDouble3(ref value1, ref value2, ref value3);
                Title3DRenderTarget.GetScale().CreateKeyframe(keyframeValue.Time / keyframeValue.Duration).SetDouble3(value1, value2, value3);
            }
            else
            {
                Title3DAdapter.AnimateDouble3Value animateDouble3Value = Title3DRenderTarget.GetScale();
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
