/*
 * Restores or reapplies an overlay's rotation angle. Each method looks up the overlay by the ID
 * held in Key, writes the stored float and selects the overlay.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlayAngleUndoAction : UndoAction
    {
        public OverlayAngleUndoAction(float newValue, float previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            // The unboxing cast to float succeeds because the constructor only accepts float
            // values.
            overlay.Angle = (float)PreviousValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            overlay.Angle = (float)NewValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }
    }
}
