/*
 * Restores or reapplies the region an overlay is cropped to. Each method finds the overlay whose
 * ID equals Key, passes the stored rectangle's X, Y, Width and Height to CropOverlay, and selects
 * the overlay.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Drawing;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlaySourceRegionUndoAction : UndoAction
    {
        public OverlaySourceRegionUndoAction(RectangleF newValue, RectangleF previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            RectangleF sourceRegion = (RectangleF)PreviousValue;
            // The rectangle is unpacked into four floats. For example, RectangleF(10, 20, 100, 50)
            // becomes CropOverlay(10, 20, 100, 50).
            overlay.CropOverlay(sourceRegion.X, sourceRegion.Y, sourceRegion.Width, sourceRegion.Height);
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            RectangleF sourceRegion = (RectangleF)NewValue;
            overlay.CropOverlay(sourceRegion.X, sourceRegion.Y, sourceRegion.Width, sourceRegion.Height);
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }
    }
}
