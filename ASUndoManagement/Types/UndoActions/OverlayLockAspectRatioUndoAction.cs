/*
 * Restores or reapplies whether an overlay keeps its aspect ratio. The overlay is located through
 * its ID in Key, the stored flag is written and the overlay is selected.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlayLockAspectRatioUndoAction : UndoAction
    {
        public OverlayLockAspectRatioUndoAction(bool newValue, bool previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            // Only the flag changes here; existing width and height values are not adjusted by
            // this action.
            overlay.LockAspectRatio = (bool)PreviousValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            overlay.LockAspectRatio = (bool)NewValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }
    }
}
