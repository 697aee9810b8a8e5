/*
 * Paired contracts for the preview player: one side exposes status-change and drag events carrying
 * their own argument types, and the other side has matching handler methods whose (sender, args)
 * signatures can be attached to those events.
 */
using System;
using System.Windows;
using Title3DAdapter;
namespace Api
{
    public interface IPreviewPlayerStatusChangedEvent
    {
        event EventHandler<PreviewPlayerStatusChangedEventArgs> PreviewPlayerStatusChangedEvent;
    }

    public interface IPreviewPlayerStatusChanged
    {
        void PreviewPlayerStatusChanged(object sender, PreviewPlayerStatusChangedEventArgs e);
    }

    public interface IPreviewPlayerDragEvent
    {
        event EventHandler<PreviewPlayerDragEventArgs> PreviewPlayerDragEvent;
    }

    public interface IPreviewPlayerDrag
    {
        void PreviewPlayerDrag(object sender, PreviewPlayerDragEventArgs e);
    }
}
