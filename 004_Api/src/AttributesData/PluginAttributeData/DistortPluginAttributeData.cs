/*
 * Plugin attribute entry for the distort effect. Keyframe handling comes from
 * PluginBaseAttributeData, and its displayed name is the Skin_Distort_String application resource.
 */
using Title3DAdapter;
using System.Windows;

namespace Api.AttributesData.PluginAttributeData
{
    public class DistortPluginAttributeData : PluginBaseAttributeData
    {
        public DistortPluginAttributeData(Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration) { }
        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_Distort_String"] as string;
            }
        }
    }
}
