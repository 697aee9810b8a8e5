/*
 * Bindable screen-mode settings: a length, a repeat mode and count, a direction and a motion
 * style. Each setter stores the value and raises Notify with the property's name only when the
 * value actually changes. Equal values, including an equal TimeSpan, raise nothing.
 */
using System;
using Title3DAdapter;

namespace Api.AttributesData
{
    public class Title3DTitleScreenModeModel : ObservableObject
    {
        private TimeSpan _lengthTime;
        private RepeatingEnum _repeating;
        private int _repeatingNum;
        private DirectionEnum _direction;
        private MotionStyleEnum _motionStyle;

        public TimeSpan LengthTime
        {
            get { return _lengthTime; }
            set
            {
                if (_lengthTime != value)
                {
                    _lengthTime = value;
                    Notify("LengthTime");
                }
            }
        }

        public RepeatingEnum Repeating
        {
            get { return _repeating; }
            set
            {
                if (_repeating != value)
                {
                    _repeating = value;
                    Notify("Repeating");
                }
            }
        }

        /// <summary>
        /// The count is stored as given and is not checked against Repeating or for negative
        /// values.
        /// </summary>
        public int RepeatingNum
        {
            get { return _repeatingNum; }
            set
            {
                if (_repeatingNum != value)
                {
                    _repeatingNum = value;
                    Notify("RepeatingNum");
                }
            }
        }

        public DirectionEnum Direction
        {
            get { return _direction; }
            set
            {
                if (_direction != value)
                {
                    _direction = value;
                    Notify("Direction");
                }
            }
        }

        public MotionStyleEnum MotionStyle
        {
            get { return _motionStyle; }
            set
            {
                if (_motionStyle != value)
                {
                    _motionStyle = value;
                    Notify("MotionStyle");
                }
            }
        }
    }
}
