/*
 * Plugin attribute entry for the explosion effect. It inherits plugin handling from
 * PluginBaseAttributeData and takes its name from the Skin_Explosion_String application resource.
 */
using Title3DAdapter;
using System.Windows;
namespace Api.AttributesData.PluginAttributeData
{
    public class ExplosionPluginAttributeData : PluginBaseAttributeData
    {
        public ExplosionPluginAttributeData(Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration) { }
        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_Explosion_String"] as string;
            }
        }
    }
}
