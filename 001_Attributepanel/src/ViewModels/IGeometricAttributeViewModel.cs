/*
 * Contract for the view model that edits a Title3DGeometric shape. It has add and remove element
 * commands, a group of settable string properties, and an integer value per dimension. It also
 * holds the selected level and element positions and an element count, each one settable.
 */
using Title3DAdapter;
using System.Windows.Input;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// Interface of GeometricAttributeViewModel class
    /// </summary>
    public interface IGeometricAttributeViewModel
    {
        #region Commands

        ICommand AddElementCommand { get; }
        ICommand RemoveElementCommand { get; }

        #endregion

        #region Properties

        Title3DGeometric Title3DGeometric { get; set; }

        /// <summary>
        /// Each string property sits alongside integer properties with related names. For example,
        /// XYZOffset sits beside XOffsetValue, YOffsetValue and ZOffsetValue, and RadiusTopBottom
        /// sits beside RadiusTopValue and RadiusBottomValue.
        /// </summary>
        string GeometricStyle { get; set; }
        string XYZOffset { get; set; }
        string XYZRadius { get; set; }
        string Radius { get; set; }
        string RadiusTopBottom { get; set; }
        string Width { get; set; }
        string WidthTopBottom { get; set; }
        string Height { get; set; }
        string HeightTopBottom { get; set; }
        string Depth { get; set; }
        string Thickness { get; set; }
        string Sides { get; set; }
        string Curvature { get; set; }

        int XOffsetValue { get; set; }
        int YOffsetValue { get; set; }
        int ZOffsetValue { get; set; }
        int XRadiusValue { get; set; }
        int YRadiusValue { get; set; }
        int ZRadiusValue { get; set; }
        int RadiusValue { get; set; }
        int RadiusTopValue { get; set; }
        int RadiusBottomValue { get; set; }
        int WidthValue { get; set; }
        int WidthTopValue { get; set; }
        int WidthBottomValue { get; set; }
        int HeightValue { get; set; }
        int HeightTopValue { get; set; }
        int HeightBottomValue { get; set; }
        int DepthValue { get; set; }
        int ThicknessValue { get; set; }
        int SidesValue { get; set; }
        int CurvatureValue { get; set; }

        int LevelSelectedItem { get; set; }
        int ElementSelectedItem { get; set; }

        int ElementListCount { get; set; }

        #endregion
    }
}
