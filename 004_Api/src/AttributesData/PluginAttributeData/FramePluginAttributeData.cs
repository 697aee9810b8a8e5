/*
 * Plugin attribute entry whose displayed name is the Skin_FreeForm_String application resource.
 * All plugin and keyframe handling is inherited from PluginBaseAttributeData.
 */
using Title3DAdapter;
using System.Windows;
namespace Api.AttributesData.PluginAttributeData
{
    public class FramePluginAttributeData : PluginBaseAttributeData
    {
        public FramePluginAttributeData(Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration) { }
        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_FreeForm_String"] as string;
            }
        }
    }
}
