/*
 * Holds per-face colour settings for six faces: which faces are selected and, for each face, a
 * surface colour, a specular colour and a specular luster. Each list is created on first read and
 * filled with NaN, which readers treat as no value for that face. A new instance therefore sets
 * nothing until single slots are written. Slots are indexed by face number, and callers cast
 * ColorFaceType to int to pick one.
 */
using System.Collections.Generic;

namespace Api.AttributesData
{
    public class ColorAttributeData
    {
        private DoubleThreeValue _nullDoubleThreeValue;
        private List<ColorFaceType> _selectedColorFaces;
        private List<DoubleThreeValue> _surfaceColors;
        private List<DoubleThreeValue> _specularColors;
        private List<double> _specularLusters;

        public ColorAttributeData()
        {
            // This sentinel fills both colour lists. Readers test only value1 for NaN to decide
            // that a face has no colour.
            _nullDoubleThreeValue = new DoubleThreeValue { value1 = double.NaN, value2 = double.NaN, value3 = double.NaN };
        }

        public List<ColorFaceType> SelectedColorFaces
        {
            get {
                if (_selectedColorFaces == null)
                {
                    // By default all six faces are selected, so applying an instance touches every
                    // face that carries a value.
                    _selectedColorFaces = new List<ColorFaceType>
                    {
                        ColorFaceType.FirstFace, ColorFaceType.SecondFace, ColorFaceType.ThirdFace, ColorFaceType.FourFace, ColorFaceType.FiveFace, ColorFaceType.SixFace
                    };
                }
                return _selectedColorFaces; 
            }
            set { _selectedColorFaces = value; }
        }

        public List<DoubleThreeValue> SurfaceColors
        {
            get 
            {
                if (_surfaceColors == null)
                {
                    // The list has exactly six slots, one per face. A list assigned through the
                    // setter is used as given, so code that indexes by the engine's face count
                    // needs it to be at least that long.
                    _surfaceColors = new List<DoubleThreeValue>(6);
                    for (int i = 0; i < 6; i++)
                    {
                        _surfaceColors.Add(_nullDoubleThreeValue);
                    }
                }
                return _surfaceColors; 
            }
            set { _surfaceColors = value; }
        }

        public List<DoubleThreeValue> SpecularColors
        {
            get
            {
                if (_specularColors == null)
                {
                    _specularColors = new List<DoubleThreeValue>(6);
                    for (int i = 0; i < 6; i++)
                    {
                        _specularColors.Add(_nullDoubleThreeValue);
                    }
                }
                return _specularColors;
            }
            set { _specularColors = value; }
        }
        /// <summary>
        /// Specular lusters.
        /// </summary>
        public List<double> SpecularLusters
        {
            get
            {
                if (_specularLusters == null)
                {
                    _specularLusters = new List<double>(6);
                    for (int i = 0; i < 6; i++)
                    {
                        _specularLusters.Add(double.NaN);
                    }
                }
                return _specularLusters;
            }
            set { _specularLusters = value; }
        }
    }
}
