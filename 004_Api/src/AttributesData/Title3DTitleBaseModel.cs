/*
 * Base for models bound to a render target. It holds a KeyFrame value that raises change
 * notification and can be copied from an attribute's keyframe.
 */
using Title3DAdapter;

namespace Api.AttributesData
{
    public abstract class Title3DTitleBaseModel : ObservableObject, ITitle3DTitleBaseModel
    {
        public Title3DTitleBaseModel(Title3DRenderTarget title3DRenderTarget)
        {
            Title3DRenderTarget = title3DRenderTarget;
        }

        /// <summary>
        /// Takes the attribute's current keyframe through its KeyFrame setter, so bound views are
        /// notified only if the value changed.
        /// </summary>
        public void LoadKeyFrames(AttributeData attribute)
        {
            KeyFrame = attribute.GetAttributeKeyframe();
        }

        public Title3DRenderTarget Title3DRenderTarget { private set; get; }

        private double _keyFrame;
        public double KeyFrame
        {
            get
            {
                return _keyFrame;
            }
            set
            {
                // The equality check keeps setting the same value from raising a change
                // notification.
                if (_keyFrame != value)
                {
                    _keyFrame = value;
                    Notify("KeyFrame");
                }
            }
        }
    }
}
