/*
 * Restores or reapplies only the vertical position of an overlay's centre. The overlay is found by
 * the ID in Key and is selected first. Its centre's Y is then replaced with the stored float while
 * X is kept.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Drawing;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlayYUndoAction : UndoAction
    {
        public OverlayYUndoAction(float newValue, float previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
            // PointF is a struct, so the copy is changed and assigned back. For example, centre
            // (30, 40) with a new Y of 90 becomes (30, 90).
            PointF point = overlay.CenterPoint;
            point.Y = (float)PreviousValue;
            overlay.CenterPoint = point;
        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
            PointF point = overlay.CenterPoint;
            point.Y = (float)NewValue;
            overlay.CenterPoint = point;
        }
    }
}
