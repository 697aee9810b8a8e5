/*
 * Applies the scene's lights and ambient colour directly to a Title3DWorkspace when given a list
 * of LightAttributeData, instead of keeping keyframes. AddKeyframe writes state, source type,
 * colour, direction, position, range and spot angle to each light in turn, then sets the ambient
 * light once after the loop. It adds nothing to KeyframeList, so Interpolate returns null and the
 * load, enable and move hooks are empty. The attribute is hidden and reports no keyframe support.
 */
namespace Api.AttributesData
{
    using Title3DAdapter;
    using System.Collections.Generic;
    using System.Windows;

    public class LightsKeyFrameAttribute : Title3DTitleBaseKeyFrameAttribute
    {
        public LightsKeyFrameAttribute(Title3DWorkspace workSpace, Title3DRenderTarget tTitle3DRenderTarget, double duration) : base(tTitle3DRenderTarget, duration)
        {
            // This is set after the base constructor has run LoadKeyFrames. That override is
            // empty, so nothing reads WorkSpace before this point.
            WorkSpace = workSpace;
            DisplayEnable = false;
        }

        public override string AttributeName
        {
            get
            {
                return (Application.Current.Resources["Skin_Lights_String"] as string);
            }
        }

        public override bool IsSupportKeyframe
        {
            get
            {
                return false;
            }
        }

        public Title3DWorkspace WorkSpace { get; private set; }

        public override void AddKeyframe(double time, object value, double duration)
        {
            // Values of any other type, including null, are ignored.
            if (value is List<LightAttributeData>)
            {
                List<LightAttributeData> lightAttributesList = (List<LightAttributeData>)value;
                int count = lightAttributesList.Count;
                DoubleThreeValue ambientLightColor = new DoubleThreeValue();
                for (int index = 0; index < count; index++)
                {
                    LightAttributeData lightAttributeData = lightAttributesList[index];
                    // The entry's position in the list is the light's index in the workspace:
                    // entry 0 configures light 0, entry 1 light 1. Lights past the list's length
                    // are not touched.
                    Title3DLight light = WorkSpace.GetLight((uint)index);
                    light.SetState(lightAttributeData.IsOn);
                    light.SetSourceType(lightAttributeData.LightSourceType);
                    light.GetColor().SetDouble3(lightAttributeData.LightColor.value1, lightAttributeData.LightColor.value2, lightAttributeData.LightColor.value3);
                    light.GetDirection().SetDouble3(lightAttributeData.LightDirection.value1, lightAttributeData.LightDirection.value2, lightAttributeData.LightDirection.value3);
                    light.GetPosition().SetDouble3(lightAttributeData.LightPosition.value1, lightAttributeData.LightPosition.value2, lightAttributeData.LightPosition.value3);
                    light.SetRange(lightAttributeData.LightRange);
                    light.SetSpotAngle(lightAttributeData.SpotLightAngle);
                    // The ambient colour is taken from the last light whose ambient colour is set,
                    // not all zero. If no light has one, the ambient colour is set to the
                    // default-valued DoubleThreeValue.
                    if (lightAttributeData.AmbientLightColor.value1 != 0 || lightAttributeData.AmbientLightColor.value2 != 0 || lightAttributeData.AmbientLightColor.value3 != 0)
                    {
                        ambientLightColor = lightAttributeData.AmbientLightColor;
                    }
                }
                // The ambient colour is written once, after the loop, so the last non-zero ambient
                // colour wins. For example, with ambient colours (0,0,0), (0.2,0.2,0.2) and
                // (0,0,0.5), the result is (0,0,0.5).
                WorkSpace.GetAmbientLight().GetColor().SetDouble3(ambientLightColor.value1, ambientLightColor.value2, ambientLightColor.value3);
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
