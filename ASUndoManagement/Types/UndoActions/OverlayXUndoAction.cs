/*
 * Restores or reapplies only the horizontal position of an overlay's centre. The overlay is found
 * by the ID in Key and is selected first. Its centre's X is then replaced with the stored float
 * while Y is kept.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Drawing;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlayXUndoAction : UndoAction
    {
        public OverlayXUndoAction(float newValue, float previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
            // PointF is a struct, so the copy is changed and must be assigned back to CenterPoint.
            // For example, centre (30, 40) with a previous X of 12 becomes (12, 40).
            PointF point = overlay.CenterPoint;
            point.X = (float)PreviousValue;
            overlay.CenterPoint = point;
        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
            PointF point = overlay.CenterPoint;
            point.X = (float)NewValue;
            overlay.CenterPoint = point;
        }
    }
}
