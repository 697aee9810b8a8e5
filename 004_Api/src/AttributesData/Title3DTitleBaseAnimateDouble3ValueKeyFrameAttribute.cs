using Title3DAdapter;

namespace Api.AttributesData
{
    /// <summary>
    /// Base for the keyframe attributes over a track of three doubles (position, orientation,
    /// scale).
    /// </summary>
    public class Title3DTitleBaseAnimateDouble3ValueKeyFrameAttribute : Title3DTitleBaseKeyFrameAttribute
    {
        public Title3DTitleBaseAnimateDouble3ValueKeyFrameAttribute(Title3DRenderTarget tTitle3DRenderTarget, double duration)
            : base(tTitle3DRenderTarget, duration) { }

        /// <summary>
        /// Lists each keyframe of the track at its time in seconds with the track's value there.
        /// </summary>
        protected override void LoadKeyframeList(object value, double duration)
        {
            if (value is AnimateDouble3Value)
            {
                AnimateDouble3Value animateDouble3Value = (AnimateDouble3Value)value;
                int count = animateDouble3Value.GetKeyframeCount();
                for (int i = 0; i < count; i++)
                {
                    double time = animateDouble3Value.GetKeyframe((uint)i).Time;
                    Double3Value double3Value = animateDouble3Value.Interpolate(time);
                    KeyframeList.Add(CreateKeyframe(time * duration, double3Value, duration));
                }
            }
        }
    }
}
