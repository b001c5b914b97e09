using SelvaLix.Types.Interfaces;

namespace ASUndoManagement.Types.UndoActions
{
    /// <summary>
    /// Undo entry that switches an alignment area's background between the overlay before and after
    /// a snapshot, then raises an event so listeners can react.
    /// </summary>
    public class TakeSnapshotUndoAction : UndoAction
    {
        public TakeSnapshotUndoAction(IOverlay newValue, IOverlay previousValue, IAlignmentArea referenceObject,
            int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public event AfterNewUndoActionEventHandler AfterNewUndoAction;

        public event TakeSnapshotUndoActionUndoEventHandler TakeSnapshotUndoActionUndo;

        public event TakeSnapshotUndoActionRedoEventHandler TakeSnapshotUndoActionRedo;

        public override void Undo()
        {
            (ReferenceObject as IAlignmentArea).SetBackground((IOverlay)PreviousValue);
            // The background is set before either event fires, so handlers see the restored value.
            // A null previous overlay raises AfterNewUndoAction instead of
            // TakeSnapshotUndoActionUndo.
            if (PreviousValue == null)
                AfterNewUndoAction?.Invoke();
            else
                TakeSnapshotUndoActionUndo?.Invoke();
        }

        public override void Redo()
        {
            (ReferenceObject as IAlignmentArea).SetBackground((IOverlay)NewValue);
            // Unlike Undo, redo raises one event whether or not NewValue is null.
            TakeSnapshotUndoActionRedo?.Invoke();
        }

        /// <summary>
        /// These delegates take no arguments, so handlers get neither sender nor overlay.
        /// </summary>
        public delegate void AfterNewUndoActionEventHandler();

        public delegate void TakeSnapshotUndoActionUndoEventHandler();

        public delegate void TakeSnapshotUndoActionRedoEventHandler();
    }
}
