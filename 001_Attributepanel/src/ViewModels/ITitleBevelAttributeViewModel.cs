/*
 * Contract for the bevel attribute view model. It has a settable render target, plugin and
 * keyframe. The current bevel values, the precision, mode and custom lists, and the front and back
 * indices are all get-only.
 */
using Title3DAdapter;
using System.Collections.ObjectModel;

namespace Attributepanel.ViewModels
{
    public interface ITitleBevelAttributeViewModel
    {
        #region Proprietà

        Title3DRenderTarget Title3DRenderTarget { get; set; }

        Title3DPlugin Title3DPlugin { get; set; }

        /// <summary>
        /// Keyframe is a double with a setter, unlike the get-only integer bevel values below.
        /// </summary>
        double Keyframe { get; set; }

        //propreitá valori attuali
        int BevelModelSelectIndex { get; }
        int BevelExtrusionValue { get; }
        int BevelWeightValue { get; }
        int BevelBorderValue { get; }
        int BevelDepthValue { get; }
        int BevelPrecisionItem { get; }
        ObservableCollection<int> BevelPrecisionList { get; }

        //propreita banchi di lavoro
        ObservableCollection<string> BevelModesList { get; }
        ObservableCollection<string> BevelCustomList { get; }


        //propreitá valori corrispondenti alle combobox selezionati
        int BevelFrontSelectedIndex { get; }
        int BevelBackSelectedIndex { get; }

        #endregion
    }
}
