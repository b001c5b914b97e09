/*
 * Reverses and repeats adding an overlay to an alignment area. Undo selects the added overlay,
 * removes it, and then selects the overlay stored as the previous value. Redo adds the overlay
 * again, selects it and raises an event.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;

namespace ASUndoManagement.Types.UndoActions
{
    public class AddOverlayUndoAction : UndoAction
    {
        public AddOverlayUndoAction(IOverlay newValue, IOverlay previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            (ReferenceObject as IAlignmentArea).SelectOverlay((IOverlay)NewValue);
            (ReferenceObject as IAlignmentArea).RemoveOverlay((IOverlay)NewValue);
            // PreviousValue may be null, and then selection is left as the removal leaves it.
            if (PreviousValue != null)
            {
                (ReferenceObject as IAlignmentArea).SelectOverlay((IOverlay)PreviousValue);
            }
        }

        public override void Redo()
        {
            (ReferenceObject as IAlignmentArea).AddOverlay((IOverlay)NewValue);
            (ReferenceObject as IAlignmentArea).SelectOverlay((IOverlay)NewValue);
            // Runs after the overlay has been added back and selected, so a listener sees the
            // finished state.
            AddOverlayUndoActionRedo();
        }

        public delegate void AddOverlayUndoActionRedoEventHandler();
        public event AddOverlayUndoActionRedoEventHandler AddOverlayUndoActionRedo;
    }
}
