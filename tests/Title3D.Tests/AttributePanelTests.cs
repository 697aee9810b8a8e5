using System.Collections.Generic;
using Api;
using Api.AttributesData;
using Attributepanel.ViewModels;
using Title3DAdapter;
using Xunit;

namespace Title3D.Tests
{
    public class AttributePanelTests
    {
        private static List<TitleAttributeChangedEventArgs> Record(ITitleAttributeChangedEvent source)
        {
            var events = new List<TitleAttributeChangedEventArgs>();
            source.TitleAttributeChangedEvent += (s, e) => events.Add(e);
            return events;
        }

        [Fact]
        public void TransparencySliderSendsAFractionAndReloadsFromTheTrackWhenThePlayerStops()
        {
            var document = new TestDocument();
            var viewModel = new TitleTransparencyAttributeViewModel(document.Title, document);
            var events = Record(viewModel);

            viewModel.TransparencyValue = 29;

            Assert.Equal(TitleAttributeType.Transparency, events[0].AttributeType);
            Assert.Equal(0.29, (double)events[0].ChangedValue, 10);

            document.Title.GetTransparency().CreateKeyframe(0.5).SetDouble(0.29);
            viewModel.PreviewPlayerStatusChanged(this, new PreviewPlayerStatusChangedEventArgs(false, 5));

            Assert.Equal(0.5, viewModel.Keyframe);
            Assert.Equal(29, viewModel.TransparencyValue);
        }

        [Fact]
        public void TextureMappingValuesRoundTripOnTheSelectedFaces()
        {
            var document = new TestDocument();
            var viewModel = new TitleTextureAttributeViewModel(document.Title, document);

            viewModel.TextureMappingTypeCommand.Execute(TextureMappingType.Rotate);
            viewModel.XValue = 30;
            viewModel.TextureMappingTypeCommand.Execute(TextureMappingType.Resize);
            viewModel.YValue = 4;

            double x = 0, y = 0, z = 0;
            document.Title.GetTexture(5).GetRotation().GetDouble3(ref x, ref y, ref z);
            Assert.Equal(30, x);
            document.Title.GetTexture(5).GetScaling().GetDouble3(ref x, ref y, ref z);
            Assert.Equal(4, y);

            viewModel.TextureMappingTypeCommand.Execute(TextureMappingType.Rotate);
            Assert.Equal(30, viewModel.XValue);
            viewModel.TextureMappingTypeCommand.Execute(TextureMappingType.Position);
            Assert.Equal(0, viewModel.XValue);
        }

        [Fact]
        public void TextureWrapModeCoversEveryFace()
        {
            var document = new TestDocument();
            var viewModel = new TitleTextureAttributeViewModel(document.Title, document);

            viewModel.WrapSelectedIndex = 2;

            for (int face = 0; face < document.Title.GetFaceCount(); face++)
            {
                Assert.Equal(TextureType.Sphere, document.Title.GetTexture(face).GetMode());
            }
        }

        [Fact]
        public void ColorLusterLeavesAsColorDataForTheSelectedFacesAndTellsTheTexturePanel()
        {
            var document = new TestDocument();
            var viewModel = new TitleColorAttributeViewModel(document.Title, document);
            var events = Record(viewModel);
            TitleColorFaceTypeChangedEventArgs faces = null;
            viewModel.TitleColorFaceTypeChangedEvent += (s, e) => faces = e;

            viewModel.IsAllFaces = false;
            viewModel.SelectedFaceIndex = 2;
            viewModel.LusterValue = 40;

            Assert.Equal(new[] { ColorFaceType.ThirdFace }, faces.SelectedColorFaces);
            Assert.Equal(TitleAttributeType.Texture, faces.TitleAttribute);
            var data = (ColorAttributeData)events[0].ChangedValue;
            Assert.Equal(TitleAttributeType.Color, events[0].AttributeType);
            Assert.Equal(new[] { ColorFaceType.ThirdFace }, data.SelectedColorFaces);
            Assert.Equal(0.4, data.SpecularLusters[2]);
            Assert.True(double.IsNaN(data.SpecularLusters[0]));
            Assert.True(double.IsNaN(data.SurfaceColors[2].value1));
        }

        [Fact]
        public void LightsSendEveryLightAndPointAtTheChosenTitle()
        {
            var document = new TestDocument();
            document.Title.GetPosition().CreateKeyframe(0).SetDouble3(3, 4, 0);
            var viewModel = new TitleLightAttributeViewModel(document);
            var events = Record(viewModel);
            viewModel.SelectTargetTitleWindowServiceEvent += (s, e) =>
            {
                ((SelectTargetTitleWindowViewModel)e.ViewModel).TitleSelectedIndex = 0;
                e.Result = true;
            };

            viewModel.SelectedLightIndex = 1;
            viewModel.IsOn = true;
            viewModel.SelectTargetCommand.Execute(null);

            var lights = (List<LightAttributeData>)events[1].ChangedValue;
            Assert.Equal(TitleAttributeType.Lights, events[1].AttributeType);
            Assert.Equal((int)document.WorkSpace.GetLightCount(), lights.Count);
            Assert.True(lights[1].IsOn);
            Assert.Equal(0.6, lights[1].LightDirection.value1, 10);
            Assert.Equal(0.8, lights[1].LightDirection.value2, 10);
            Assert.Equal(1, document.PreparedActions);
        }
    }
}
