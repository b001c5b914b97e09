/*
 * Reverses and repeats removing one overlay from an alignment area. The same overlay is stored as
 * both the previous and the new value. Undo inserts it back and selects it; Redo selects it and
 * then removes it.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;

namespace ASUndoManagement.Types.UndoActions
{
    public class RemoveOverlayUndoAction : UndoAction
    {
        /// <summary>
        /// The key is stored, but neither Undo nor Redo reads it.
        /// </summary>
        public RemoveOverlayUndoAction(IOverlay value, IAlignmentArea referenceObject, int key) : base(value, value, referenceObject, key)
        {

        }

        public override void Undo()
        {
            (ReferenceObject as IAlignmentArea).InsertOverlay((IOverlay)PreviousValue);
            (ReferenceObject as IAlignmentArea).SelectOverlay((IOverlay)PreviousValue);
        }

        public override void Redo()
        {
            (ReferenceObject as IAlignmentArea).SelectOverlay((IOverlay)NewValue);
            (ReferenceObject as IAlignmentArea).RemoveOverlay((IOverlay)NewValue);
        }

    }
}
