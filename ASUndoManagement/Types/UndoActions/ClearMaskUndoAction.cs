/*
 * Swaps an alignment area's mask overlay. Undo restores the one stored as previous and Redo
 * restores the one stored as new; the key is always 0 and is unused.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;


namespace ASUndoManagement.Types.UndoActions
{
    public class ClearMaskUndoAction : UndoAction
    {
        public ClearMaskUndoAction(IMaskOverlay newValue, IMaskOverlay previousValue, IAlignmentArea referenceObject) : base(newValue, previousValue, referenceObject, 0)
        {
        }

        public override void Undo()
        {
            (ReferenceObject as IAlignmentArea).MaskOverlay = (IMaskOverlay)PreviousValue;
        }

        public override void Redo()
        {
            (ReferenceObject as IAlignmentArea).MaskOverlay = (IMaskOverlay)NewValue;
        }
    }
}
