using System.Windows;
using Title3DAdapter;

namespace Api.AttributesData
{
    /// <summary>
    /// Keyframed transparency attribute over the render target's single-value transparency track,
    /// whose keyframe times are fractions of the title length. Editor times are divided by the
    /// duration on the way in and multiplied by it in LoadKeyframeList. A key at 0.25 of an 8-unit
    /// title is therefore listed at 2. AddKeyframe either writes a value or, given null, only
    /// records what the track already yields at that time.
    /// </summary>
    public class Title3DTitleTransparencyKeyFrameAttribute : Title3DTitleBaseKeyFrameAttribute
    {
        public Title3DTitleTransparencyKeyFrameAttribute(Title3DAdapter.Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration) { }

        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_Transparency_String"] as string;
            }
        }

        public override void AddKeyframe(double time, object value, double duration)
        {
            // A double writes a keyframe; null only adds a list entry; any other type is ignored.
            if (value is double)
            {
                double doubleValue = (double)value;
                Title3DAdapter.AnimateDoubleValue animateDoubleValue = Title3DRenderTarget.GetTransparency();
                int count = animateDoubleValue.GetKeyframeCount();
                // A key at exactly time/duration is removed so the new value replaces it rather
                // than doubling up. The match is exact equality, not MinDoubleGab.
                for (int i = 0; i < count; i++)
                {
                    if (animateDoubleValue.GetKeyframe((uint)i).Time.Equals(time / duration))
                    {
                        animateDoubleValue.RemoveKeyframe(animateDoubleValue.GetKeyframe((uint)i));
                        break;
                    }
                }
                animateDoubleValue.CreateKeyframe(time / duration).SetDouble(doubleValue);
                // The entry keeps the unnormalised time and the DoubleValue read back from the
                // track.
                KeyframeList.Add(CreateKeyframe(time, animateDoubleValue.Interpolate(
                    time / duration), duration));
            }
            else if (value == null)
            {
                // The track takes a normalised time, so the division happens here: 3 s of a 6 s
                // title samples at 0.5. The entry keeps the DoubleValue that showing it reads.
                KeyframeList.Add(CreateKeyframe(time, Title3DRenderTarget.GetTransparency().Interpolate(time / duration), duration));
            }
        }

        public override object Interpolate(double time)
        {
            // An empty track reads as 1, not 0.
            double value = 1d;
            if (Title3DRenderTarget.GetTransparency().GetKeyframeCount() > 0)
            {
                // The time is used as a track fraction as given, without dividing by the duration.
                value = Title3DRenderTarget.GetTransparency().Interpolate(time)
                    .GetDouble();
            }
            return value;
        }

        protected override void LoadKeyFrames(Title3DRenderTarget title3DRenderTarget, double duration)
        {
            // Reads the track from the target argument, not from the Title3DRenderTarget property.
            Title3DAdapter.AnimateDoubleValue animateDouble3Value = title3DRenderTarget.GetTransparency();
            LoadKeyframeList(animateDouble3Value, duration);
        }

        protected override void MoveKeyframe(KeyFrameValue keyframeValue)
        {
            Title3DAdapter.AnimateDoubleValue animateDouble3Value = Title3DRenderTarget.GetTransparency();
            int count = animateDouble3Value.GetKeyframeCount();
            // The first key within MinDoubleGab of PreTime/Duration moves to Time/Duration. With
            // PreTime 2, Time 5 and Duration 10, the key at 0.2 goes to 0.5. No match leaves the
            // track unchanged.
            for (int i = 0; i < count; i++)
            {
                if (System.Math.Abs(animateDouble3Value.GetKeyframe((uint)i).Time - keyframeValue.PreTime / keyframeValue.Duration) < MinDoubleGab)
                {
                    animateDouble3Value.MoveKeyframe(animateDouble3Value.GetKeyframe((uint)i), keyframeValue.Time / keyframeValue.Duration);
                    break;
                }
            }
        }

        protected override void EnableDisableKeyframe(KeyFrameValue keyframeValue)
        {
            // Showing writes the entry's stored value back as a key at Time/Duration. Value must
            // be a DoubleValue or the cast throws.
            if (keyframeValue.IsVisible)
            {
                double value = ((Title3DAdapter.DoubleValue)keyframeValue.Value).GetDouble();
                Title3DRenderTarget.GetTransparency().CreateKeyframe(keyframeValue.Time / keyframeValue.Duration).SetDouble(value);
            }
            else
            {
                // Hiding removes only the first key within MinDoubleGab of the entry's normalised
                // time. With no match, nothing is removed.
                Title3DAdapter.AnimateDoubleValue animateDouble3Value = Title3DRenderTarget.GetTransparency();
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

        protected override void LoadKeyframeList(object value, double duration)
        {
            // Values that are not an AnimateDoubleValue add nothing.
            if (value is Title3DAdapter.AnimateDoubleValue)
            {
                Title3DAdapter.AnimateDoubleValue animateDouble3Value = (Title3DAdapter.AnimateDoubleValue)value;
                int count = animateDouble3Value.GetKeyframeCount();
                for (int i = 0; i < count; i++)
                {
                    // Each key's fraction is interpolated at itself to get its value, then scaled
                    // back to editor time: 0.5 in a 6-unit title is listed at 3.
                    double time = animateDouble3Value.GetKeyframe((uint)i).Time;
                    Title3DAdapter.DoubleValue doubleValue = animateDouble3Value.Interpolate(time);
                    KeyframeList.Add(CreateKeyframe(time * duration, doubleValue, duration));
                }
            }

        }
    }
}
