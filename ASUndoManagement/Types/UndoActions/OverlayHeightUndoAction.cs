/*
 * Restores or reapplies an overlay's scaled height in pixels. The overlay is looked up by its ID
 * in Key, ScalePixelsHeight is set to the stored float and the overlay is selected.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlayHeightUndoAction : UndoAction
    {
        public OverlayHeightUndoAction(float newValue, float previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            // Only the height is written; the width and centre are left as they are.
            overlay.ScalePixelsHeight = (float)PreviousValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);

        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            overlay.ScalePixelsHeight = (float)NewValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }
    }
}
