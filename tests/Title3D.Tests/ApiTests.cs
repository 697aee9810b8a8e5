using System;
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
            title.SetBold(1);

            var model = new Title3DTitleTextModel(title);

            Assert.Equal("Hello", model.Text);
            Assert.Equal(title.GetFont(), model.FontFamily);
            Assert.True(model.IsBold);
            Assert.False(model.IsItalic);
            Assert.Equal(TextAlignTypes.Left, model.TextAlignTypes);
        }

        [Fact]
        public void ShowHideDurationTakesTheSpanOfAShowHide()
        {
            var showHide = new ShowHide { StartTime = TimeSpan.FromSeconds(2), EndTime = TimeSpan.FromSeconds(7), Show = false };

            var duration = new ShowHideDuration(showHide);

            Assert.Equal(5.0, duration.ItemTimeSelectedDuration);
            Assert.Equal(showHide.StartTime, duration.StartTime);
            Assert.Equal(showHide.EndTime, duration.EndTime);
            Assert.False(duration.Show);
        }
    }
}
