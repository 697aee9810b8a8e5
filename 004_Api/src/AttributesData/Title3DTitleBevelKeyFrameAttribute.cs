/*
 * Applies bevel settings to a title, either as plain geometry values or as a named bevel plugin
 * with a preset, and keeps no keyframes of its own. AddKeyframe picks the path from the value's
 * type. BevelAttributeData detaches any held plugin and writes depth, expansion, size, extrusion
 * and precision to the title. PluginData attaches, swaps or reuses a plugin by name and then loads
 * its preset. The held plugin field is shared by both paths, so a plugin call after a geometry
 * call always attaches the incoming plugin.
 */
namespace Api.AttributesData
{
    using Title3DAdapter;
    using System;
    using System.Windows;

    public class Title3DTitleBevelKeyFrameAttribute : Title3DTitleBaseKeyFrameAttribute
    {
        /// <summary>
        /// The bevel plugin currently attached to the render target, or null while the plain
        /// geometry bevel is in use.
        /// </summary>
        private Title3DPlugin _title3DBevel;

        /// <param name="title3DBevel">The bevel plugin that the title already holds, or null.</param>
        public Title3DTitleBevelKeyFrameAttribute(Title3DRenderTarget tTitle3DRenderTarget, double duration, Title3DPlugin title3DBevel = null) : base(tTitle3DRenderTarget, duration)
        {
            this._title3DBevel = title3DBevel;
            base.DisplayEnable = false;
        }
        public override string AttributeName
        {
            get
            {
                return (Application.Current.Resources["Skin_Bevel_String"] as string);
            }
        }

        public override bool IsSupportKeyframe
        {
            get
            {
                return false;
            }
        }

        public override void AddKeyframe(double time, object value, double duration)
        {
            // Values of any other type, including null, are ignored.
            if (value is BevelAttributeData)
            {
                this.AddGeneralBevelData(value);
            }
            else if (value is PluginData)
            {
                this.AddBevelPluginData(time, value);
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

        private void AddGeneralBevelData(object value)
        {
            if (this._title3DBevel != null)
            {
                // Geometry settings and a bevel plugin exclude each other, so the plugin is
                // detached before the geometry values are written.
                Title3DRenderTarget.RemovePlugin(this._title3DBevel);
                this._title3DBevel = null;
            }
            BevelAttributeData attributeData = (BevelAttributeData)value;
            // Requires the render target to be a Title3DTitle; any other render target makes this
            // cast throw InvalidCastException.
            Title3DTitle target = (Title3DTitle)Title3DRenderTarget;
            // The selected index is cast straight to BevelMode, so index n selects the enum member
            // whose value is n.
            target.SetBevelMode((BevelMode)attributeData.BevelModelSelectIndex);
            target.SetBevelDepth(attributeData.BevelDepthValue);
            target.SetBevelExpand(attributeData.BevelWeightValue);
            target.SetBevelSize(attributeData.BevelBorderValue);
            target.SetExtrudeSize(attributeData.BevelExtrusionValue);
            target.SetPrecision(attributeData.BevelPrecisionValue);
        }

        private void AddBevelPluginData(double time, object value)
        {
            PluginData pData = (PluginData)value;
            Title3DPlugin title3DPlugin = pData.title3DPlugin;
            string dataPath = pData.dataPath;
            // There are three cases. With no plugin held, the new one is attached. With a
            // different name, compared case-insensitively, the plugins are swapped. With the same
            // name, the plugin already attached is kept rather than adding a second one.
            if (this._title3DBevel == null)
            {
                this._title3DBevel = title3DPlugin;
                Title3DRenderTarget.AddPlugin(title3DPlugin);
            }
            else if (!string.Equals(this._title3DBevel.GetName(), title3DPlugin.GetName(), StringComparison.CurrentCultureIgnoreCase))
            {
                Title3DRenderTarget.RemovePlugin(this._title3DBevel);
                this._title3DBevel = title3DPlugin;
                Title3DRenderTarget.AddPlugin(title3DPlugin);
            }
            else
            {
                // Finds the attached instance with that name. If none matches, the held plugin
                // stays as it was and the incoming one is not attached.
                int count = Title3DRenderTarget.GetPluginCount();
                for (int i = 0; i < count; i++)
                {
                    Title3DPlugin p = Title3DRenderTarget.GetPlugin(i);
                    if (string.Equals(p.GetName(), title3DPlugin.GetName(), StringComparison.CurrentCultureIgnoreCase))
                    {
                        this._title3DBevel = p;
                        break;
                    }
                } 
            }
            if (this._title3DBevel != null)
            {
                // The preset from dataPath is loaded into whichever plugin is held now, which need
                // not be the incoming instance.
                this._title3DBevel.LoadPreset(dataPath);
            }
            // Writes back the plugin actually in use and the time, so the caller's PluginData
            // refers to the attached instance.
            pData.title3DPlugin = this._title3DBevel;
            pData.keyframe = time;
        }
    }
}
