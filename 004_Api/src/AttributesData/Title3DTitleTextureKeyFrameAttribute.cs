/*
 * Applies a texture image to selected faces of the render target, as a non-keyframed attribute
 * whose name is the Skin_Texture_String resource. AddKeyframe is its only active path. Interpolate
 * returns null, and the loading and enable hooks are empty, so KeyframeList receives nothing. The
 * image buffer passed in is consumed: it is freed whether or not the faces were set.
 */
using System;
using Title3DAdapter;
using System.Runtime.InteropServices;
using System.Windows;

namespace Api.AttributesData
{
    public class Title3DTitleTextureKeyFrameAttribute : Title3DTitleBaseKeyFrameAttribute
    {

        public Title3DTitleTextureKeyFrameAttribute(Title3DRenderTarget tTitle3DRenderTarget, double duration)
            : base(tTitle3DRenderTarget, duration)
        {
            DisplayEnable = false;
        }

        public override string AttributeName
        {
            get
            {
                return Application.Current.Resources["Skin_Texture_String"] as string;
            }
        }

        public override bool IsSupportKeyframe
        {
            get { return false; }
        }

        public override void AddKeyframe(double time, object value, double duration)
        {
            if (value is TextureAttributeData)
            {
                TextureAttributeData textureValue = (TextureAttributeData)value;
                try
                {
                    // Each face value's integer is used as the texture index, so FirstFace is 0
                    // and SixFace is 5. Every selected face gets the same mode and image.
                    foreach (ColorFaceType colorFace in textureValue.SelectedColorFaces)
                    {
                        Title3DTexture tTitle3DTexture = Title3DRenderTarget.GetTexture((int)colorFace);
                        tTitle3DTexture.SetMode(textureValue.Type);
                        tTitle3DTexture.SetImage(textureValue.Data, textureValue.Width, textureValue.Height, textureValue.Pitch);
                    }
                }
                catch (System.Exception ex)
                {
                    var innerException = ex.InnerException;
                }
                finally
                {
                    // Data must come from Marshal.AllocHGlobal, and callers must not use it after
                    // this call, since it is released here on every path.
                    Marshal.FreeHGlobal(textureValue.Data);
                }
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
