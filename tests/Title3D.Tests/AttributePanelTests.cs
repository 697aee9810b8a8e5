using System.Collections.Generic;
using Api;
using Api.AttributesData;
using Attributepanel.ViewModels;
using Desktop;
using Title3DAdapter;
using Xunit;

namespace Title3D.Tests
{
    public class AttributePanelTests
    {
        /// <summary>
        /// Subscribes before the action under test, so the list fills in the order the view model
        /// raises events, and tests index into it by that order.
        /// </summary>
        private static List<TitleAttributeChangedEventArgs> Record(ITitleAttributeChangedEvent source)
        {
            var events = new List<TitleAttributeChangedEventArgs>();
            source.TitleAttributeChangedEvent += (s, e) => events.Add(e);
            return events;
        }

        /// <summary>
        /// A document over a workspace with one selected title, as the program's start makes it.
        /// </summary>
        private static Document NewDocument(out Title3DTitle title)
        {
            var workSpace = new Title3DWorkspace();
            title = workSpace.CreateObject<Title3DTitle>();
            // Without this the workspace reports -1, its starting selection.
            workSpace.SetSelectIndex(0);
            return new Document(workSpace);
        }

        [Fact]
        public void TransparencySliderSendsAFractionAndReloadsFromTheTrackWhenThePlayerStops()
        {
            var document = NewDocument(out Title3DTitle title);
            var viewModel = new TitleTransparencyAttributeViewModel(title, document);
            var events = Record(viewModel);

            // 29 on the slider should leave as the fraction 0.29; it is compared to ten places so
            // that rounding in the conversion does not fail the test.
            viewModel.TransparencyValue = 29;

            Assert.Equal(TitleAttributeType.Transparency, events[0].AttributeType);
            Assert.Equal(0.29, (double)events[0].ChangedValue, 10);

            // The keyframe is written straight onto the track, not through the view model, so the
            // reload below can only give 29 by reading the track (0.29 times 100).
            title.GetTransparency().CreateKeyframe(0.5).SetDouble(0.29);
            // A player stop (false) should make the view model reload, and the test expects
            // keyframe 0.5 from these arguments.
            viewModel.PreviewPlayerStatusChanged(this, new PreviewPlayerStatusChangedEventArgs(false, 5));

            Assert.Equal(0.5, viewModel.Keyframe);
            Assert.Equal(29, viewModel.TransparencyValue);
        }

        [Fact]
        public void TextureMappingValuesRoundTripOnTheSelectedFaces()
        {
            var document = NewDocument(out Title3DTitle title);
            var viewModel = new TitleTextureAttributeViewModel(title, document);

            // The mapping type picks which texture vector the X, Y and Z fields edit: Rotate edits
            // the rotation, Resize the scaling.
            viewModel.TextureMappingTypeCommand.Execute(TextureMappingType.Rotate);
            viewModel.XValue = 30;
            viewModel.TextureMappingTypeCommand.Execute(TextureMappingType.Resize);
            viewModel.YValue = 4;

            double x = 0, y = 0, z = 0;
            // Face 5 is the last of the title's six faces, so checking it shows the edit was not
            // confined to face 0.
            title.GetTexture(5).GetRotation().GetDouble3(ref x, ref y, ref z);
            Assert.Equal(30, x);
            title.GetTexture(5).GetScaling().GetDouble3(ref x, ref y, ref z);
            Assert.Equal(4, y);

            viewModel.TextureMappingTypeCommand.Execute(TextureMappingType.Rotate);
            Assert.Equal(30, viewModel.XValue);
            // Position was never set, so its X reads back as 0, the stub's initial value; this
            // shows each mapping type keeps its own values.
            viewModel.TextureMappingTypeCommand.Execute(TextureMappingType.Position);
            Assert.Equal(0, viewModel.XValue);
        }

        [Fact]
        public void TextureWrapModeCoversEveryFace()
        {
            var document = NewDocument(out Title3DTitle title);
            var viewModel = new TitleTextureAttributeViewModel(title, document);

            // Index 2 of the wrap list is expected to give the sphere mode on all six faces.
            viewModel.WrapSelectedIndex = 2;

            for (int face = 0; face < title.GetFaceCount(); face++)
            {
                Assert.Equal(TextureType.Sphere, title.GetTexture(face).GetMode());
            }
        }

        [Fact]
        public void ColorPickerColourLeavesAsColorDataForTheSelectedFacesAndTellsTheTexturePanel()
        {
            var document = NewDocument(out Title3DTitle title);
            var viewModel = new TitleColorAttributeViewModel(title, document);
            var events = Record(viewModel);
            TitleColorFaceTypeChangedEventArgs faces = null;
            viewModel.TitleColorFaceTypeChangedEvent += (s, e) => faces = e;
            // Green 51 of 255 is 0.2 once it is scaled to a fraction, and Result true accepts the
            // dialog.
            viewModel.ColorPickerWindowServiceEvent += (s, e) =>
            {
                ((ColorPickerWindowViewModel)e.ViewModel).G = 51;
                e.Result = true;
            };

            // Only the third face (index 2) is chosen, so it alone should carry the new colour.
            viewModel.IsAllFaces = false;
            viewModel.SelectedFaceIndex = 2;
            viewModel.SurfaceColorCommand.Execute(null);

            Assert.Equal(new[] { ColorFaceType.ThirdFace }, faces.SelectedColorFaces);
            Assert.Equal(TitleAttributeType.Texture, faces.TitleAttribute);
            var data = (ColorAttributeData)events[0].ChangedValue;
            Assert.Equal(TitleAttributeType.Color, events[0].AttributeType);
            Assert.Equal(new[] { ColorFaceType.ThirdFace }, data.SelectedColorFaces);
            Assert.Equal(new[] { 1, 0.2, 1 }, new[] { data.SurfaceColors[2].value1, data.SurfaceColors[2].value2, data.SurfaceColors[2].value3 });
            // NaN is expected where the data carries no colour: face 0, which was not chosen, and
            // the specular colour of the chosen face.
            Assert.True(double.IsNaN(data.SurfaceColors[0].value1));
            Assert.True(double.IsNaN(data.SpecularColors[2].value1));
            // One picker action should record exactly one undo step.
            Assert.Single(document.UndoList);
        }

        [Fact]
        public void UndoBringsBackTheSceneBeforeAPanelChangeAndRedoAppliesItAgain()
        {
            var document = NewDocument(out Title3DTitle title);
            var viewModel = new TitleTextureAttributeViewModel(title, document);
            int reloads = 0;
            document.DocumentChangedEvent += () => reloads++;

            // Showing texture colour only should turn UseColor off from its default of true, with
            // an undo step kept before the change.
            viewModel.IsShowTextureColorOnly = true;

            // Undo writes the kept field values back into the same texture objects, so the title
            // reference held here sees UseColor true again without being fetched anew.
            Assert.True(document.UndoOne());
            Assert.True(title.GetTexture(0).GetUseColor());
            Assert.True(document.RedoOne());
            Assert.False(title.GetTexture(5).GetUseColor());
            // The redo list is now empty, so a further redo fails; reloads is 2, one for each
            // successful undo or redo and none for the failed one.
            Assert.False(document.RedoOne());
            Assert.Equal(2, reloads);
        }

        [Fact]
        public void LightsFollowTheAmbientLightThatThePlayerChanged()
        {
            var document = NewDocument(out _);
            var viewModel = new TitleLightAttributeViewModel(document);
            var events = Record(viewModel);

            // The ambient colour is changed on the workspace without the view model, so only the
            // reload below lets the view model see 0.6.
            document.WorkSpace.GetAmbientLight().GetColor().SetDouble3(0.6, 0.6, 0.6);
            viewModel.PreviewPlayerStatusChanged(this, new PreviewPlayerStatusChangedEventArgs(true, 0));
            viewModel.IsOn = false;

            // 0.6 of 255 is 153, which is hex 99, for each channel.
            Assert.Equal("#999999", viewModel.AmbientColor);
            // Turning the light off sends the whole light list, and that list carries the reloaded
            // ambient colour.
            Assert.Equal(0.6, ((List<LightAttributeData>)events[0].ChangedValue)[0].AmbientLightColor.value1);
        }

        [Fact]
        public void LightsSendEveryLightAndPointAtTheChosenTitle()
        {
            var document = NewDocument(out Title3DTitle title);
            // A keyframe at time 0 puts the title at (3, 4, 0), a distance of 5 from the origin.
            title.GetPosition().CreateKeyframe(0).SetDouble3(3, 4, 0);
            var viewModel = new TitleLightAttributeViewModel(document);
            var events = Record(viewModel);
            // Choosing title index 0 in the dialog and accepting it should make light 1 point at
            // that title.
            viewModel.SelectTargetTitleWindowServiceEvent += (s, e) =>
            {
                ((SelectTargetTitleWindowViewModel)e.ViewModel).TitleSelectedIndex = 0;
                e.Result = true;
            };

            viewModel.SelectedLightIndex = 1;
            viewModel.IsOn = true;
            // The stub light sits at the origin, so its direction to (3, 4, 0), divided by the
            // length 5, gives the expected (0.6, 0.8, 0).
            viewModel.SelectTargetCommand.Execute(null);

            var lights = (List<LightAttributeData>)events[1].ChangedValue;
            Assert.Equal(TitleAttributeType.Lights, events[1].AttributeType);
            Assert.Equal((int)document.WorkSpace.GetLightCount(), lights.Count);
            Assert.True(lights[1].IsOn);
            Assert.Equal(0.6, lights[1].LightDirection.value1, 10);
            Assert.Equal(0.8, lights[1].LightDirection.value2, 10);
            Assert.Single(document.UndoList);
        }
    }
}
