using System.Collections.Generic;
using System.ComponentModel;
using Api;
using Title3DAdapter;

namespace Title3D.Tests
{
    /// <summary>
    /// A document over a workspace with one selected title, counting the undo steps prepared.
    /// </summary>
    internal class TestDocument : IDocument
    {
        public TestDocument()
        {
            WorkSpace = new Title3DWorkspace();
            Title = WorkSpace.CreateObject<Title3DTitle>();
            WorkSpace.SetSelectIndex(0);
        }

        public Title3DTitle Title { get; private set; }

        public int PreparedActions { get; private set; }

        public Title3DWorkspace WorkSpace { get; private set; }

        public double DocumentLength { get; set; } = 10;

        public AspectRatioEnum AspectRatio { get; set; }

        public bool Is3DObjectEnable { get; set; }

        public IList<uint> UndoList { get { return WorkSpace.GetUndoList(); } }

        public IList<uint> RedoList { get { return WorkSpace.GetRedoList(); } }

        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        public event DocumentChangedEventHandler DocumentChangedEvent { add { } remove { } }

        public event DocumentChangedEventHandler UndoRedoChangedEvent { add { } remove { } }

        public void PrepareDoAction() { PreparedActions++; }

        public bool UndoOne() { return WorkSpace.Undo(); }

        public bool RedoOne() { return WorkSpace.Redo(); }
    }
}
