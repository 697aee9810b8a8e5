/*
 * Character-spacing attribute for a title. It supplies the title's character-space track to the
 * base double-keyframe attribute and handles showing and hiding keyframes on that track. The
 * displayed name is the Skin_CharacterSpace_String resource.
 */
using Title3DAdapter;
using System.Windows;
namespace Api.AttributesData
{
    public class TitleNameCharacterSpaceAttributeData : Title3DTitleBaseAnimateDoubleKeyFrameAttribute
    {
        public TitleNameCharacterSpaceAttributeData(Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration) { }

        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_CharacterSpace_String"] as string;
            }
        }

        protected override Title3DAdapter.AnimateDoubleValue GetKeyframeValue()
        {
            // The render target must be a Title3DTitle; any other target makes this cast throw
            // InvalidCastException.
            Title3DTitle title3DTitle = (Title3DTitle)Title3DRenderTarget;
            return title3DTitle.GetCharSpace();
        }

        /// <summary>
        /// Showing a keyframe creates one at its time with the stored value. Hiding removes the
        /// first keyframe within MinDoubleGab of that normalised time.
        /// </summary>
        protected override void EnableDisableKeyframe(KeyFrameValue keyframeValue)
        {
            if (keyframeValue.IsVisible)
            {
                // The stored Value must be a DoubleValue. It is written at Time/Duration, so an
                // entry at 3 of 12 becomes a key at 0.25.
                double value = ((DoubleValue)keyframeValue.Value).GetDouble();
                GetKeyframeValue().CreateKeyframe(keyframeValue.Time / keyframeValue.Duration).SetDouble(value);
            }
            else
            {
                // The track is fetched again through GetKeyframeValue, so it always reflects the
                // current title.
                Title3DAdapter.AnimateDoubleValue animateDouble3Value = this.GetKeyframeValue();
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
