/*
 * Describes one texture image as a raw pointer with width, height, pitch, mode and the cube faces
 * to receive it. Title3DTitleTextureKeyFrameAttribute frees Data after applying it.
 */
using Title3DAdapter;
using System.Collections.Generic;
namespace Api.AttributesData
{
    public class TextureAttributeData
    {
        public TextureAttributeData()
        {

        }

        public int Width { set; get; }
        public int Height { set; get; }
        public int Pitch { set; get; }
        public TextureType Type { set; get; }
        public int Normal { set; get; }

        public System.IntPtr Data { set; get; }

        List<ColorFaceType> _selectedColorFaces;
        public List<ColorFaceType> SelectedColorFaces
        {
            get
            {
                // If no face list was set, all six faces are selected on first read. Setting the
                // property to null brings this default back on the next read.
                if (_selectedColorFaces == null)
                {
                    _selectedColorFaces = new List<ColorFaceType>() { ColorFaceType.FirstFace, 
                        ColorFaceType.SecondFace, ColorFaceType.ThirdFace, ColorFaceType.FourFace, ColorFaceType.FiveFace, ColorFaceType.SixFace };
                }
                return _selectedColorFaces;
            }
            set { _selectedColorFaces = value; }
        }
    }

}
