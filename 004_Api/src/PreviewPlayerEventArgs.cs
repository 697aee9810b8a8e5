using System;

namespace Api
{
    /// <summary>
    /// Playback started or stopped, at a position on the document; NaN keeps the position.
    /// </summary>
    public class PreviewPlayerStatusChangedEventArgs : EventArgs
    {
        public PreviewPlayerStatusChangedEventArgs(bool isPlay, double position)
        {
            IsPlay = isPlay;
            Position = position;
        }

        public bool IsPlay { get; private set; }

        public double Position { get; private set; }
    }

    /// <summary>
    /// A drag step in the preview: the pointer's offsets, the angle of a detailed rotate, and the
    /// attribute that the drag changed.
    /// </summary>
    public class PreviewPlayerDragEventArgs : EventArgs
    {
        public PreviewPlayerDragEventArgs(double x, double y, double angle, DragMouseType mouse)
        {
            XValue = x;
            YValue = y;
            Angle = angle;
            MouseType = mouse;
        }

        public double XValue { get; private set; }

        public double YValue { get; private set; }

        public double Angle { get; private set; }

        public DragMouseType MouseType { get; private set; }

        public TitleAttributeType DragAttributeType { get; set; }
    }

    /// <summary>
    /// A click on the preview surface, in surface pixels.
    /// </summary>
    public class PreviewPlayerPickerEventArgs : EventArgs
    {
        public PreviewPlayerPickerEventArgs(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }
    }
}
