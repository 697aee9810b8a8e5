/*
 * Time ranges for showing or hiding a title. ShowHide is a plain start/end/show record.
 * ShowHideDuration is a bindable form of it that also carries a selected length in seconds, and
 * ITitle3DTitleShowHideModel lists the members that views use. Only ItemTimeDuration and
 * ItemTimeSelectedDuration raise PropertyChanged.
 */
using System.ComponentModel;
using System;

namespace Api.AttributesData
{
    public class ShowHide
    {
        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }

        public bool Show { get; set; }
    }

    public class ShowHideDuration : INotifyPropertyChanged
    {
        public ShowHideDuration()
        {

        }

        /// <summary>
        /// Spans the whole given length from zero. A 5-second span gives a start of 0, an end of 5
        /// s and a selected duration of 5.0. Show keeps its default of true.
        /// </summary>
        public ShowHideDuration(TimeSpan timeSpan)
        {
            itemTimeSelectedDuration = timeSpan.TotalSeconds;
            StartTime = TimeSpan.Zero;
            EndTime = timeSpan;
        }

        /// <summary>
        /// The selected duration is the range length in seconds: a range from 2 s to 7 s gives 5.0.
        /// ItemTimeDuration is not set by either constructor.
        /// </summary>
        public ShowHideDuration(ShowHide showHide)
        {
            itemTimeSelectedDuration = showHide.EndTime.TotalSeconds - showHide.StartTime.TotalSeconds;
            StartTime = showHide.StartTime;
            EndTime = showHide.EndTime;
            Show = showHide.Show;
        }

        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }

        private TimeSpan itemTimeDuration;

        public TimeSpan ItemTimeDuration
        {
            get
            {
                return itemTimeDuration;
            }
            set
            {
                itemTimeDuration = value;
                OnPropertyChanged("ItemTimeDuration");
            }
        }

        private double itemTimeSelectedDuration = 0d;

        public double ItemTimeSelectedDuration
        {
            get
            {
                return itemTimeSelectedDuration;
            }
            set
            {
                itemTimeSelectedDuration = value;
                OnPropertyChanged("ItemTimeSelectedDuration");
            }
        }

        /// <summary>
        /// Defaults to true. Setting it raises no PropertyChanged, so bindings do not see changes.
        /// </summary>
        private bool show = true;
        public bool Show
        {
            get
            {
                return show;
            }
            set
            {
                show = value;
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = null;

        /// <summary>
        /// Raises the event only when a handler is attached; with no subscribers, the call does
        /// nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public interface ITitle3DTitleShowHideModel
    {
        TimeSpan ItemTimeDuration { get; set; }
        double ItemTimeSelectedDuration { get; set; }
        bool Show { get; set; }
    }
}
