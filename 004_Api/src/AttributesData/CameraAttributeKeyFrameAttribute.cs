/*
 * Applies a camera's distance, field of view and direction straight to a Title3DCamera when given
 * a CameraAttributeData, instead of keeping keyframes. AddKeyframe is the only member that does
 * work: it writes to the camera at once and adds nothing to KeyframeList, so Interpolate returns
 * null and the load, enable and move hooks stay empty.
 */
namespace Api.AttributesData
{
    using Title3DAdapter;
    using System;
    using System.Windows;

    public class CameraAttributeKeyFrameAttribute : Title3DTitleBaseKeyFrameAttribute
    {
        public CameraAttributeKeyFrameAttribute(Title3DCamera title3DCamera, Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration)
        {
            // The base constructor has already run LoadKeyFrames before this assignment; that
            // override is empty, so loading never reads the camera.
            this.Title3DCamera = title3DCamera;
            // The base constructor sets DisplayEnable to true, and this line runs after it to hide
            // the attribute.
            base.DisplayEnable = false;         
        }

        public override string AttributeName
        {
            get
            {
                return (Application.Current.Resources["Skin_Camera_String"] as string);
            }
        }
        public override bool IsSupportKeyframe
        {
            get
            {
                return false;
            }
        }

        public Title3DCamera Title3DCamera { get; private set; }

        public override void AddKeyframe(double time, object value, double duration)
        {
            if (value is CameraAttributeData)
            {
                CameraAttributeData cameraAttributeData = (CameraAttributeData)value;
                // NaN means leave this value unchanged. Equals treats NaN as equal to NaN, whereas
                // == against NaN is always false.
                if (!cameraAttributeData.DistanceValue.Equals(float.NaN))
                {
                    Title3DCamera.SetDistance(cameraAttributeData.DistanceValue);
                }
                if (!cameraAttributeData.CameraLenValue.Equals(float.NaN))
                {
                    Title3DCamera.SetFovy(cameraAttributeData.CameraLenValue);
                }
                // The direction has no NaN check and is written on every call.
                Title3DCamera.SetDirection(cameraAttributeData.XDirection, cameraAttributeData.YDirection, cameraAttributeData.ZDirection);
             }
         }

        public override object Interpolate(double time)
        {
            return null;
        }

        protected override void LoadKeyFrames(Title3DRenderTarget title3DRenderTarget, double duration)
        {
        }

        protected override void EnableDisableKeyframe(KeyFrameValue keyframeValue)
        {
        }

        protected override void LoadKeyframeList(object value, double duration)
        {
        }
    }
}
