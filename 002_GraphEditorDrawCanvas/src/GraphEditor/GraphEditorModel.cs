using System;
using Api;
using Title3DAdapter;

namespace GraphEditor
{
    /// <summary>
    /// What the graph editor works on: the document and its workspace. It tells the program when
    /// the editor has added or changed an object.
    /// </summary>
    public class GraphEditorModel : ITitle3DTitleChangedEvent
    {
        public GraphEditorModel(IDocument document)
        {
            Document = document;
        }

        public event EventHandler<Title3DTitleChangedEventArgs> Title3DTitleChangedEvent;

        public IDocument Document { get; private set; }

        public Title3DWorkspace Workspace
        {
            get { return Document.WorkSpace; }
        }

        /// <summary>
        /// Selects the object that was added or changed, so that the panels and the preview follow.
        /// </summary>
        public void NotifyAddRenderTarget(Title3DRenderTarget renderTarget)
        {
            for (uint i = 0; i < Workspace.GetObjectCount(); i++)
            {
                if (Workspace.GetObject<Title3DRenderTarget>(i) == renderTarget)
                {
                    Workspace.SetSelectIndex((int)i);
                }
            }
            Title3DTitleChangedEvent?.Invoke(this, new Title3DTitleChangedEventArgs(Title3DTitleChangedAction.Add));
        }
    }
}
