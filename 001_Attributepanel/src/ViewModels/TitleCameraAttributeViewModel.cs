using System;
using Api;
using Api.AttributesData;
using Title3DAdapter;

namespace Attributepanel.ViewModels
{
    /// <summary>
    /// The workspace camera's lens, distance and direction, sent as CameraAttributeData.
    /// </summary>
    public class TitleCameraAttributeViewModel : ObservableObject, ITitleCameraAttributeViewModel, ITitleAttributeChangedEvent,
                                                 IPreviewPlayerStatusChanged
    {
        private float _cameraLenValue, _distanceValue;
        private CameraDirectionType _direction = CameraDirectionType.Front;

        public TitleCameraAttributeViewModel(Title3DCamera title3DCamera)
        {
            Title3DCamera = title3DCamera;
            _cameraLenValue = title3DCamera.GetFovy();
            _distanceValue = title3DCamera.GetDistance();
        }

        public event EventHandler<TitleAttributeChangedEventArgs> TitleAttributeChangedEvent;

        public Title3DCamera Title3DCamera { get; set; }

        public float CameraLenValue
        {
            get { return _cameraLenValue; }
            set
            {
                _cameraLenValue = value;
                Changed("CameraLenValue");
            }
        }

        public float DistanceValue
        {
            get { return _distanceValue; }
            set
            {
                _distanceValue = value;
                Changed("DistanceValue");
            }
        }

        public CameraDirectionType Direction
        {
            get { return _direction; }
            set
            {
                _direction = value;
                Changed("Direction");
            }
        }

        /// <summary>
        /// The camera has no keyframes: any change of the player's status reads its lens and
        /// distance again, as after an undo.
        /// </summary>
        public void PreviewPlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e)
        {
            _cameraLenValue = Title3DCamera.GetFovy();
            _distanceValue = Title3DCamera.GetDistance();
            Notify("CameraLenValue");
            Notify("DistanceValue");
        }

        /// <summary>
        /// Opposite directions differ by three: the first three look along the minus side of x, z
        /// and y, the last three along the plus side.
        /// </summary>
        private void Changed(string name)
        {
            Notify(name);
            float[] direction = new float[3];
            direction[new[] { 0, 2, 1 }[(int)Direction % 3]] = (int)Direction < 3 ? -1 : 1;
            TitleAttributeChangedEvent?.Invoke(this, new TitleAttributeChangedEventArgs(TitleAttributeType.Camera, new CameraAttributeData
            {
                CameraLenValue = CameraLenValue,
                DistanceValue = DistanceValue,
                XDirection = direction[0],
                YDirection = direction[1],
                ZDirection = direction[2]
            }));
        }
    }
}
