/*
 * Bindable text settings loaded once from a Title3DTitle at construction. Each setter notifies
 * only on a real change. Edits to these properties are not written back to the title by anything
 * here. KeyFrame is always 0, since text is not keyframed in this model.
 */
using Title3DAdapter;

namespace Api.AttributesData
{
    public class Title3DTitleTextModel : ObservableObject, ITitle3DTitleTextModel
    {
        public Title3DTitleTextModel(Title3DTitle title3DTitle)
        {
            Title3DTitle = title3DTitle;
            // Loading runs inside the constructor, before any handler can subscribe, so its
            // notifications reach no one.
            LoadData();
        }

        public Title3DTitle Title3DTitle { private set; get; }

        private string _text;
        private TextAlignTypes _textAlignTypes;
        private bool _isBold;
        private string _fontFamily;
        private double _fontSize;
        private bool _isItalic;
        private bool _isUnderline;

        public double KeyFrame
        {
            get { return 0; }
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

        public TextAlignTypes TextAlignTypes
        {
            get { return _textAlignTypes; }
            set
            {
                if (_textAlignTypes != value)
                {
                    _textAlignTypes = value;
                    Notify("TextAlignTypes");
                }
            }
        }

        public bool IsBold
        {
            get { return _isBold; }
            set
            {
                if (_isBold != value)
                {
                    _isBold = value;
                    Notify("IsBold");
                }
            }
        }

        public string FontFamily
        {
            get { return _fontFamily; }
            set
            {
                // Strings compare by value here, so assigning an equal font name raises nothing.
                if (_fontFamily != value)
                {
                    _fontFamily = value;
                    Notify("FontFamily");
                }
            }
        }

        public double FontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize != value)
                {
                    _fontSize = value;
                    Notify("FontSize");
                }
            }
        }

        public bool IsItalic
        {
            get { return _isItalic; }
            set
            {
                if (_isItalic != value)
                {
                    _isItalic = value;
                    Notify("IsItalic");
                }
            }
        }

        public bool IsUnderline
        {
            get { return _isUnderline; }
            set
            {
                if (_isUnderline != value)
                {
                    _isUnderline = value;
                    Notify("IsUnderline");
                }
            }
        }

        /// <summary>
        /// The adapter reports bold and italic as 1 when they are set. Alignment, font size and
        /// underline are not read from the title and always start as Left, 0 and false.
        /// </summary>
        private void LoadData()
        {
            this.Text = Title3DTitle.GetText();
            this.TextAlignTypes = TextAlignTypes.Left;
            this.IsBold = Title3DTitle.GetBold() == 1;
            this.FontFamily = Title3DTitle.GetFont();
            this.IsItalic = Title3DTitle.GetItalic() == 1;
            this.IsUnderline = false;
        }
    }
}
