/*
 * Show/hide attribute entry that cannot keyframe. Its name is the Skin_Show_Hide_String resource,
 * and it starts with DisplayEnable cleared, so its flag is off from construction.
 */
using Title3DAdapter;
using System.Windows;
namespace Api.AttributesData
{
    public class ShowHideAttributeData : Title3DTitleBaseKeyFrameAttribute
    {
        public ShowHideAttributeData(Title3DRenderTarget tTitle3DRenderTarget, double duration)
            : base(tTitle3DRenderTarget, duration)
        {
            DisplayEnable = false;
        }

        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_Show_Hide_String"] as string;
            }
        }

        public override bool IsSupportKeyframe
        {
            get { return false; }
        }
    }
}
