/*
 * Groups the colour, texture and transparency settings of one material-gallery entry. The colour
 * and texture objects are created once and cannot be replaced, and transparency starts at 1.
 */
using Title3DAdapter;

namespace Api.AttributesData
{
    public class MaterialGalleryAttributeData
    {
        public MaterialGalleryAttributeData()
        {
            ColorAttributeData = new ColorAttributeData();
            TextureAttributeData = new TextureAttributeData();
            TransparencyAttributeData = 1;
        }

        public ColorAttributeData ColorAttributeData { get; private set; }
        public TextureAttributeData TextureAttributeData { get; private set; }

        public double TransparencyAttributeData
        {
            get; set;
        }
    }
}
