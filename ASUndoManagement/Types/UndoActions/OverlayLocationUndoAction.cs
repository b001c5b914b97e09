/*
 * Moves an overlay's centre point between the stored previous and new positions. The overlay is
 * found by matching its ID to Key and is selected after the move.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Drawing;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlayLocationUndoAction : UndoAction
    {
        public OverlayLocationUndoAction(PointF newValue, PointF previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {

        }

        public override void Undo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            // The whole PointF is replaced, so both X and Y return to the stored position, unlike
            // the X-only and Y-only actions.
            overlay.CenterPoint = (PointF)PreviousValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            overlay.CenterPoint = (PointF)NewValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }
    }
}
