/*
 * Checks that the text model built over a title reports its text, the title's own font, no italic
 * and left alignment when the title sets none of these.
 */
using Api;
using Api.AttributesData;
using Title3DAdapter;
using Xunit;

namespace Title3D.Tests
{
    public class ApiTests
    {
        [Fact]
        public void TextModelReadsTheTitlesTextSettings()
        {
            var title = new Title3DTitle();
            title.SetText("Hello");

            var model = new Title3DTitleTextModel(title);

            Assert.Equal("Hello", model.Text);
            Assert.Equal(title.GetFont(), model.FontFamily);
            Assert.False(model.IsItalic);
            Assert.Equal(TextAlignTypes.Left, model.TextAlignTypes);
        }
    }
}
