// Stand-in for D3D11Image of the Microsoft.Wpf.Interop.DirectX package (not served here): an image
// source that asks its owner to render and has no Direct3D surface, so it shows nothing.
using System;
using System.Windows;
using System.Windows.Interop;

namespace Microsoft.Wpf.Interop.DirectX
{
    public class D3D11Image : D3DImage
    {
        private int _width, _height;
        private bool _isNewSurface = true;

        /// <summary>
        /// The window whose device the surface would belong to.
        /// </summary>
        public IntPtr WindowOwner { get; set; }

        /// <summary>
        /// Called to render into the surface, with whether the surface is new.
        /// </summary>
        public Action<IntPtr, bool> OnRender { get; set; }

        public void SetPixelSize(int width, int height)
        {
            if (width != _width || height != _height)
            {
                _width = width;
                _height = height;
                _isNewSurface = true;
            }
        }

        public void RequestRender()
        {
            OnRender?.Invoke(IntPtr.Zero, _isNewSurface);
            _isNewSurface = false;
        }

        protected override Freezable CreateInstanceCore()
        {
            return new D3D11Image();
        }
    }
}
