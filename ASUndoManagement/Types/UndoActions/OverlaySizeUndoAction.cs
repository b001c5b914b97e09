/*
 * Restores or reapplies an overlay's size and centre together as one step. Each value is a tuple
 * of centre point and size. Both methods find the overlay by the ID in Key, write the width and
 * height with the aspect lock turned off, restore the lock, set the centre and select the overlay.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System;
using System.Drawing;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlaySizeUndoAction : UndoAction
    {
        public OverlaySizeUndoAction(Tuple<PointF, SizeF> newValue, Tuple<PointF, SizeF> previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {

        }

        public override void Undo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            // Item1 is the centre and Item2 the size. For example, ((100, 80), (40, 30)) sets
            // width 40 and height 30 and centres the overlay at (100, 80).
            Tuple<PointF, SizeF> overlayData = (Tuple<PointF, SizeF>)PreviousValue;
            PointF location = overlayData.Item1;
            SizeF size = overlayData.Item2;
            // The lock is turned off while width and height are set one after the other, because
            // with it on, setting one dimension may also change the other. The user's lock setting
            // is put back afterwards.
            bool lockaspectTemp = overlay.LockAspectRatio;
            overlay.LockAspectRatio = false;
            overlay.ScalePixelsWidth = size.Width;
            overlay.ScalePixelsHeight = size.Height;
            overlay.LockAspectRatio = lockaspectTemp;
            // The centre is set after the size, so the stored location is CenterPoint's final
            // value.
            overlay.CenterPoint = location;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            Tuple<PointF, SizeF> overlayData = (Tuple<PointF, SizeF>)NewValue;
            PointF location = overlayData.Item1;
            SizeF size = overlayData.Item2;
            bool lockaspectTemp = overlay.LockAspectRatio;
            overlay.LockAspectRatio = false;
            overlay.ScalePixelsWidth = size.Width;
            overlay.ScalePixelsHeight = size.Height;
            overlay.LockAspectRatio = lockaspectTemp;
            overlay.CenterPoint = location;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }
    }
}
