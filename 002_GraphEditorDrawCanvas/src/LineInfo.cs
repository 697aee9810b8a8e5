/*
 * Plain holder for the public fields k, b and a LineDirection, with no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace GraphEditor.DrawCanvas
{
    public class LineInfo
    {
        public double k;
        public double b;
        public LineDirection linedirection;
        public LineInfo()
        {
        }

    }
}
