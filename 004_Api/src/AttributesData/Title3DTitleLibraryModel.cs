/*
 * Bindable library entry for a title: its length, text and four groups of format settings. Each
 * setter raises Notify with its own property name only when the new value differs. The four group
 * classes are plain holders without notification, so changing a field inside one raises nothing.
 * Only replacing the whole object notifies.
 */
using Title3DAdapter;
using Api.AttributesData;
using System;

namespace Api.AttributesData
{
    public class Title3DTitleLibraryModel : ObservableObject
    {
        private TimeSpan _length;
        private string _text;
        private TextFormatModel _textFormatModel;
        private ShapeFormatModel _shapeFormatModel;
        private LookModel _lookModel;
        private StyleModel _styleModel;

        public TimeSpan Length
        {
            get { return _length; }
            set
            {
                // TimeSpan compares by value, so setting an equal length does not notify.
                if (_length != value)
                {
                    _length = value;
                    Notify("Length");
                }
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    Notify("Text");
                }
            }
        }

        public TextFormatModel TextFormat
        {
            get { return _textFormatModel; }
            set
            {
                // These classes do not define equality, so this compares references. Setting a new
                // object with identical fields still notifies.
                if (_textFormatModel != value)
                {
                    _textFormatModel = value;
                    Notify("TextFormat");
                }
            }
        }

        public ShapeFormatModel ShapeFormat
        {
            get { return _shapeFormatModel; }
            set
            {
                if (_shapeFormatModel != value)
                {
                    _shapeFormatModel = value;
                    Notify("ShapeFormat");
                }
            }
        }

        public LookModel Look
        {
            get { return _lookModel; }
            set
            {
                if (_lookModel != value)
                {
                    _lookModel = value;
                    Notify("Look");
                }
            }
        }

        public StyleModel Style
        {
            get { return _styleModel; }
            set
            {
                if (_styleModel != value)
                {
                    _styleModel = value;
                    Notify("Style");
                }
            }
        }

    }

    public class TextFormatModel
    {
        /// <summary>
        /// Defaults give left alignment, no bold, italic or underline, and an empty font family
        /// rather than null.
        /// </summary>
        public TextFormatModel()
        {
            this.TextAlign = TextAlignTypes.Left;
            this.IsBold = false;
            this.FontFamily = string.Empty;
            this.IsItalic = false;
            this.IsUnderline = false;
        }

        public TextAlignTypes TextAlign { set; get; }

        public bool IsBold { set; get; }

        public string FontFamily { set; get; }

        public bool IsItalic { set; get; }

        public bool IsUnderline { set; get; }
    }

    public class ShapeFormatModel
    {
        /// <summary>
        /// A plain holder with no notification, unlike the library model that contains it.
        /// </summary>
        public double Stroke { set; get; }

        public double Size { set; get; }

        public double Spacing { set; get; }
    }

    public class LookModel
    {
        public string Fill { set; get; }

        public double Bevel { set; get; }

        public double FaceLight { set; get; }

        public double Shadow { set; get; }
    }

    public class StyleModel
    {
        /// <summary>
        /// This is a double, unlike the library model's TimeSpan Length.
        /// </summary>
        public double Length { set; get; }

        public double Inertia { set; get; }

        public double Stillness { set; get; }
    }
}
