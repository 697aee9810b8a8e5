/*
 * Holds the workspace and the document-wide settings: length (10 by default), aspect ratio and
 * whether 3D objects are enabled. Each setter raises PropertyChanged only when the value differs.
 * Undo and redo go to the workspace, and two plain events report the results: UndoRedoChangedEvent
 * when the undo or redo history may have changed, and DocumentChangedEvent when an undo or redo
 * changed the content.
 */
using System.Collections.Generic;
using Api;
using Title3DAdapter;

namespace Desktop
{
    /// <summary>
    /// The document: one workspace with its length and aspect ratio. The engine keeps the undo
    /// history; the document hands its calls on and tells when it changed.
    /// </summary>
    public class Document : ObservableObject, IDocument
    {
        private double _documentLength = 10;
        private AspectRatioEnum _aspectRatio = AspectRatioEnum.WidScreen;
        private bool _is3DObjectEnable = true;

        public Document(Title3DWorkspace workSpace)
        {
            WorkSpace = workSpace;
        }

        public event DocumentChangedEventHandler DocumentChangedEvent;

        public event DocumentChangedEventHandler UndoRedoChangedEvent;

        public Title3DWorkspace WorkSpace { get; private set; }

        public double DocumentLength
        {
            get { return _documentLength; }
            set
            {
                // NaN never compares equal, so setting NaN notifies every time.
                if (_documentLength != value)
                {
                    _documentLength = value;
                    Notify("DocumentLength");
                }
            }
        }

        public AspectRatioEnum AspectRatio
        {
            get { return _aspectRatio; }
            set
            {
                if (_aspectRatio != value)
                {
                    _aspectRatio = value;
                    Notify("AspectRatio");
                }
            }
        }

        public bool Is3DObjectEnable
        {
            get { return _is3DObjectEnable; }
            set
            {
                if (_is3DObjectEnable != value)
                {
                    _is3DObjectEnable = value;
                    Notify("Is3DObjectEnable");
                }
            }
        }

        public IList<uint> UndoList
        {
            // Each get asks the workspace again.
            get { return WorkSpace.GetUndoList(); }
        }

        public IList<uint> RedoList
        {
            get { return WorkSpace.GetRedoList(); }
        }

        public void PrepareDoAction()
        {
            WorkSpace.PrepareDoAction();
            // Raised every time, but DocumentChangedEvent is not.
            UndoRedoChangedEvent?.Invoke();
        }

        public bool UndoOne()
        {
            return Changed(WorkSpace.Undo());
        }

        public bool RedoOne()
        {
            return Changed(WorkSpace.Redo());
        }

        /// <summary>
        /// Only a successful undo or redo raises the events, history first and content second. A
        /// false result raises nothing and is passed back to the window, which then leaves Ctrl+Z
        /// or Ctrl+Y unhandled.
        /// </summary>
        private bool Changed(bool done)
        {
            if (done)
            {
                UndoRedoChangedEvent?.Invoke();
                DocumentChangedEvent?.Invoke();
            }
            return done;
        }
    }
}
