using System.Collections.Generic;
using System.ComponentModel;
using Title3DAdapter;

namespace Api
{
    /// <summary>
    /// Document. It provides some property for application.
    /// </summary>
    public interface IDocument : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets current workspace.
        /// </summary>
        Title3DWorkspace WorkSpace { get; }
        /// <summary>
        /// Gets or sets document length value.
        /// </summary>
        double DocumentLength { get; set; }

        /// <summary>
        /// Gets or sets document aspect ratio enum value. 
        /// </summary>
        AspectRatioEnum AspectRatio { get; set; }

        /// <summary>
        /// Document changed event.
        /// </summary>
        event DocumentChangedEventHandler DocumentChangedEvent;

        /// <summary>
        /// Undo redo changed event
        /// </summary>
        event DocumentChangedEventHandler UndoRedoChangedEvent;

        /// <summary>
        /// Prepare do some action method 
        /// </summary>
        void PrepareDoAction();

        /// <summary>
        /// Undo action method.
        /// </summary>
        /// <returns>Return true if undo operation succeed,else return false</returns>
        bool UndoOne();

        /// <summary>
        /// Redo action method.
        /// </summary>
        /// <returns>Return true if redo operation success,else return false</returns>
        bool RedoOne();

        /// <summary>
        /// Gets IList<uint> UndoList.
        /// </summary>
        IList<uint> UndoList { get; }

        /// <summary>
        /// Gets IList<uint> RedoList.
        /// </summary>
        IList<uint> RedoList { get; }

        /// <summary>
        /// Whether 3D objects are enabled for the document.
        /// </summary>
        bool Is3DObjectEnable { get; set; }
    }
}
