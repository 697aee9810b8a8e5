/*
 * Event contracts for maximizing a window and deleting a 3D title. Delete3DTitleChanged has the
 * EventHandler signature, so it can be attached to Delete3DTitleEvent.
 */
using System;
using System.Windows;
using Title3DAdapter;
namespace Api
{
    public interface IMaximumWindowEvent
    {
        event EventHandler MaximumWindowEvent;
    }

    public interface IDelete3DTitleEvent
    {
        event EventHandler Delete3DTitleEvent;
    }

    public interface IDelete3DTitleChanged
    {
        void Delete3DTitleChanged(object sender, EventArgs e);
    }
}
