/*
 * Base attribute for plugin effects on a render target. It never keyframes: adding a "keyframe"
 * attaches a plugin to the target and loads a preset into it. Interpolate yields null, and the
 * list-loading and enable hooks do nothing, so plugin attributes leave no entries in KeyframeList.
 */
using Title3DAdapter;

namespace Api.AttributesData
{
    public class PluginBaseAttributeData : Title3DTitleBaseKeyFrameAttribute
    {
        public PluginBaseAttributeData(Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration) { }

        public override bool IsSupportKeyframe
        {
            get
            {
                return false;
            }
        }

        public override void AddKeyframe(double time, object value, double duration)
        {
            // Values other than PluginData are ignored.
            if (value is PluginData)
            {
                PluginData pluginData = (PluginData)value;
                Title3DPlugin title3DPlugin = pluginData.title3DPlugin;
                string dataPath = pluginData.dataPath;
                bool isAddPlugin = false;
                // Looks for a plugin already on the target with the same name, ignoring case under
                // the current culture. A match is reused so the effect is not attached a second
                // time.
                for (int i = 0, count = Title3DRenderTarget.GetPluginCount(); i < count; i++)
                {
                    Title3DPlugin tTitle3DPlugin = Title3DRenderTarget.GetPlugin(i);
                    if (string.Equals(tTitle3DPlugin.GetName(), title3DPlugin.GetName(),
                                      System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        title3DPlugin = tTitle3DPlugin;
                        isAddPlugin = true;
                        break;
                    }
                }
                if (!isAddPlugin)
                {
                    Title3DRenderTarget.AddPlugin(title3DPlugin);
                }
                // The preset goes into whichever instance is on the target. That instance and the
                // time are then written back, so the caller's PluginData holds the live plugin.
                title3DPlugin.LoadPreset(dataPath);
                pluginData.title3DPlugin = title3DPlugin;
                pluginData.keyframe = time;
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
