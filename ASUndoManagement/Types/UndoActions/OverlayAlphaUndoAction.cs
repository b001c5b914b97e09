/*
 * Restores or reapplies an overlay's alpha byte. Both methods find the overlay in the area whose
 * ID equals the key, set Alpha to the previous or new value, and select that overlay.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class OverlayAlphaUndoAction : UndoAction
    {
        public OverlayAlphaUndoAction(byte newValue, byte previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            // First throws InvalidOperationException if no overlay with this ID is in the area's
            // Overlays.
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            overlay.Alpha = (byte)PreviousValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }

        public override void Redo()
        {
            IOverlay overlay = (ReferenceObject as IAlignmentArea).Overlays.First(o => o.ID == (int)Key);
            overlay.Alpha = (byte)NewValue;
            (ReferenceObject as IAlignmentArea).SelectOverlay(overlay);
        }
    }
}
