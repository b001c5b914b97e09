/*
 * Toggles an overlay's horizontal flip between the stored previous and new flags. The overlay is
 * located by matching its ID to Key and is selected after the change.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlayFlipHorizontalUndoAction : UndoAction
    {
        public OverlayFlipHorizontalUndoAction(bool newValue, bool previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            // The bool is unboxed from object; First throws if the overlay with this ID is no
            // longer in the area.
            overlay.FlippedHorizontal = (bool)PreviousValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            overlay.FlippedHorizontal = (bool)NewValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }
    }
}
