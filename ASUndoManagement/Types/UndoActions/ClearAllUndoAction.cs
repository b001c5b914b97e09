/*
 * Reverses and repeats clearing an alignment area of its overlays, background and mask. The
 * constructor captures the area's background and mask. Undo restores the overlay list, background
 * and mask, and first records the mask that was present at that moment. Redo snapshots the current
 * overlays into both values before clearing, so a later Undo restores what this Redo removed. Undo
 * and Redo each raise their own event.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Collections.Generic;

namespace ASUndoManagement.Types.UndoActions
{
    public class ClearAllUndoAction : UndoAction
    {
        private IOverlay background;
        /// <summary>
        /// Mask in place when the action was created, put back on every Undo.
        /// </summary>
        private IMaskOverlay prevMaskOverlay;
        /// <summary>
        /// Mask present when Undo last ran; it is null until Undo runs and is reapplied by Redo
        /// after ClearAll.
        /// </summary>
        private IMaskOverlay nextMaskOverlay;

        public ClearAllUndoAction(List<IOverlay> value, IAlignmentArea referenceObject) : base(value, value, referenceObject, 0)
        {
            this.background = referenceObject.Background;
            this.prevMaskOverlay = referenceObject.MaskOverlay;
        }

        public override void Undo()
        {
            List<IOverlay> undoOverlays = (List<IOverlay>)PreviousValue;
            // Taken before the mask is replaced, so Redo can restore it.
            this.nextMaskOverlay = (ReferenceObject as IAlignmentArea).MaskOverlay;
            (ReferenceObject as IAlignmentArea).Overlays = undoOverlays;
            (ReferenceObject as IAlignmentArea).SetBackground(this.background);
            (ReferenceObject as IAlignmentArea).SetMaskOverlay(this.prevMaskOverlay);
            ClearAllUndoActionUndo();
        }

        public override void Redo()
        {
            // A separate list, so the saved overlays do not depend on what ClearAll does to the
            // area's own list.
            List<IOverlay> overlays = new List<IOverlay>();
            IAlignmentArea area = (IAlignmentArea)ReferenceObject;
            foreach (IOverlay o in area.Overlays)
            {
                overlays.Add(o);
            }
            PreviousValue = overlays;
            NewValue = overlays;
            area.ClearAll();
            area.MaskOverlay = this.nextMaskOverlay;
            ClearAllUndoActionRedo();
        }

        public delegate void ClearAllUndoActionRedoEventHandler();
        public delegate void ClearAllUndoActionUndoEventHandler();
        public event ClearAllUndoActionUndoEventHandler ClearAllUndoActionUndo;
        public event ClearAllUndoActionRedoEventHandler ClearAllUndoActionRedo;

    }
}
