/*
 * PathPoint holds a path vertex with optional incoming and outgoing control points. ToolPath is
 * the base for multi-press path tools: it keeps the open figure in _tempG and reports a new action
 * only while no figure is open.
 */
using System.Windows;
using System.Windows.Input;

namespace GraphEditor.DrawCanvas
{
    public struct PathPoint
    {
        public Point PreControl;
        public Point NextControl;
        public Point CurPoint;
        public bool HasPreControl;
        public bool HasNextControl;
    }
    public abstract class ToolPath : ToolObject
    {
        protected GraphicsBase _tempG;
        public abstract void ClosePath();
        protected bool _isClosed = true;
        public ToolPath()
        {
            this.ToolCursor = Cursors.Pen;
        }
        
        public override bool IsNewAction()
        {
            return _isClosed;
        }
    }
}
