/*
 * Declares the commands the canvas context menu can issue and the numbered shape tools;
 * ShapeToolType runs from None = 0 to FreeHand = 18, and Max, left unnumbered, takes 19.
 */
using System.Windows;

namespace GraphEditor.DrawCanvas
{
    internal enum ContextMenuCommand
    {
        SelectAll,
        UnselectAll,
        Delete,
        DeleteAll,
        MoveToFront,
        MoveToBack,
        Undo,
        Redo,
        SerProperties
    }

    public enum ShapeToolType
    {
        None = 0,
        Pointer = 1,
        Polygon = 2,
        Line = 3,
        Curve = 4,
        Rectangle = 5,
        Ellipse = 6,
        Hexagon = 7,
        Triangle = 8,
        Pentacle = 9,
        Arrow = 10,
        Heart = 11,
        Moon = 12,
        Pentagon = 13,
        Star = 14,
        Hexagram = 15,
        MultiLine=16,
        PathLine = 17,
        FreeHand = 18,
        Max
    }
}
