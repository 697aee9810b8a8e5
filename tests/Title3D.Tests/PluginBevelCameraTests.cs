using System.Collections.Generic;
using Api;
using Api.AttributesData;
using Attributepanel.ViewModels;
using Attributepanel.ViewModels.PluginViewModels;
using Title3DAdapter;
using Xunit;

namespace Title3D.Tests
{
    public class PluginBevelCameraTests
    {
        [Fact]
        public void APluginSettingLandsAtTheKeyframeAndReloadsFromIt()
        {
            var plugin = new Title3DPlugin("Distort");
            var viewModel = new TitleDistortPluginViewModel(new PluginData { title3DPlugin = plugin, keyframe = 2 });
            var changes = new List<TitlePluginChangedEventArgs>();
            viewModel.TitlePluginChangedEvent += (s, e) => changes.Add(e);

            // 7 goes into the plugin at keyframe 2 under the description key Y1, stored as the
            // string "7"; the player stop then moves the view model to another keyframe before 9
            // is set.
            viewModel.DistortZFirstValue = 7;
            viewModel.PreviewPlayerStatusChanged(this, new PreviewPlayerStatusChangedEventArgs(false, 4));
            viewModel.DistortZFirstValue = 9;

            Assert.Equal("7", plugin.GetUIDataDescription(2).GetUIDataDescription("Y1"));
            Assert.Equal(TitlePluginTypeChangedAction.Changed, changes[0].Action);
            Assert.Equal(TitlePluginType.Distort, changes[0].PlugTitleType);

            // Each reload is expected to bring back the value written at that player position, so
            // the two settings must not overwrite each other.
            viewModel.PreviewPlayerStatusChanged(this, new PreviewPlayerStatusChangedEventArgs(false, 2));
            Assert.Equal(7, viewModel.DistortZFirstValue);
            viewModel.PreviewPlayerStatusChanged(this, new PreviewPlayerStatusChangedEventArgs(false, 4));
            Assert.Equal(9, viewModel.DistortZFirstValue);
        }

        [Fact]
        public void BevelSendsItsValuesAndACustomPresetAsAPlugin()
        {
            var title = new Title3DTitle();
            // Extrusion is set on the title only, so 12 in the sent data shows that the view model
            // reads it from the title.
            title.SetExtrudeSize(12);
            var viewModel = new TitleBevelAttributeViewModel(title);
            var sent = new List<object>();
            viewModel.TitleAttributeChangedEvent += (s, e) => sent.Add(e.ChangedValue);

            viewModel.BevelDepthValue = 5;
            // The name is qualified because Title3DAdapter, also imported here, declares its own
            // BevelMode; choosing the custom bevel should send a second change that carries a
            // plugin.
            viewModel.BevelModelSelectIndex = (int)Attributepanel.ViewModels.BevelMode.CustomBevel;

            var data = (BevelAttributeData)sent[0];
            Assert.Equal(12, data.BevelExtrusionValue);
            Assert.Equal(5, data.BevelDepthValue);
            var plugin = (PluginData)sent[1];
            Assert.Equal(TitleBevelAttributeViewModel.BevelPluginName, plugin.title3DPlugin.GetName());
        }

        [Theory]
        [InlineData(CameraDirectionType.Left, -1, 0, 0)]
        [InlineData(CameraDirectionType.Top, 0, 1, 0)]
        [InlineData(CameraDirectionType.Back, 0, 0, 1)]
        public void CameraSendsItsDirectionAsAUnitVector(CameraDirectionType direction, float x, float y, float z)
        {
            var viewModel = new TitleCameraAttributeViewModel(new Title3DCamera());
            // This stays at its default until the event handler fills it.
            CameraAttributeData sent = default(CameraAttributeData);
            viewModel.TitleAttributeChangedEvent += (s, e) => sent = (CameraAttributeData)e.ChangedValue;

            viewModel.Direction = direction;

            // Each direction should give an axis vector of length 1; for example, Left is -1 on x.
            Assert.Equal(new[] { x, y, z }, new[] { sent.XDirection, sent.YDirection, sent.ZDirection });
        }
    }
}
