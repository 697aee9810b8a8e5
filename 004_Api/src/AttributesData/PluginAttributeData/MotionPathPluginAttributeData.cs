/*
 * Plugin attribute entry for the motion path effect. It inherits plugin handling from
 * PluginBaseAttributeData and shows the Skin_MotionPath_String application resource as its name.
 */
using Title3DAdapter;
using System.Windows;
namespace Api.AttributesData.PluginAttributeData
{
    public class MotionPathPluginAttributeData : PluginBaseAttributeData
    {
        public MotionPathPluginAttributeData(Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration) { }
        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_MotionPath_String"] as string;
            }
        }
    }
}
