/*
 * Drives the undo manager against a small editing area that only keeps a list, a background, a
 * mask and a selection. Each test first changes the area itself, then hands the manager an action
 * holding the overlay's ID with its old and new values. Undo and Redo replay those values back
 * onto the area, and the tests check its state after each step.
 */
using System.Collections.Generic;
using System.Drawing;
using ASUndoManagement.Types;
using ASUndoManagement.Types.UndoActions;
using LorreRel;
using SelvaLix.Types.Interfaces;
using Xunit;

namespace AccuLine.Tests
{
	public class UndoTests
	{
		// The editing area as the undo actions see it (the program's own is a control, tested elsewhere).
		class Area : IAlignmentArea
		{
			/// <summary>
			/// Order matters here: InsertOverlay puts an overlay at the front, and AddOverlay puts
			/// it at the end.
			/// </summary>
			public List<IOverlay> Overlays { get; set; } = new List<IOverlay>();
			public IOverlay Background { get; set; }
			public IMaskOverlay MaskOverlay { get; set; }
			public IOverlay Selected;
			public void AddOverlay(IOverlay overlay) { Overlays.Add(overlay); }
			public void InsertOverlay(IOverlay overlay) { Overlays.Insert(0, overlay); }
			public void RemoveOverlay(IOverlay overlay) { Overlays.Remove(overlay); }
			public void SelectOverlay(IOverlay overlay) { Selected = overlay; }
			/// <summary>
			/// Clears the selection whichever overlay is passed.
			/// </summary>
			public void DeselectOverlay(IOverlay overlay) { Selected = null; }
			public IOverlay GetSelectedOverlay() { return Selected; }
			public void SetBackground(IOverlay background) { Background = background; }
			public void SetMaskOverlay(IMaskOverlay maskOverlay) { MaskOverlay = maskOverlay; }
			/// <summary>
			/// Leaves the mask and the selection as they are.
			/// </summary>
			public void ClearAll() { Overlays.Clear(); Background = null; }
		}

		[Fact]
		public void UndoThenRedoGivesBackEachState()
		{
			Area area = new Area();
			UndoManager manager = new UndoManager();
			Overlay a = new Overlay(new PointF(10, 10), new SizeF(20, 20), 0, new Bitmap(20, 20));
			a.NewId();
			// The clone gets its own ID, so actions naming a and b reach different overlays.
			Overlay b = (Overlay)a.Clone();
			b.NewId();

			area.AddOverlay(a);
			// The overlay was already added to the area above; the action only records the change.
			// Undoing addB selects a, the overlay given as its second argument.
			AddOverlayUndoAction add = new AddOverlayUndoAction(a, null, area, a.ID);
			int redone = 0;
			add.AddOverlayUndoActionRedo += () => redone++;
			manager.NewAction(add);
			area.AddOverlay(b);
			AddOverlayUndoAction addB = new AddOverlayUndoAction(b, a, area, b.ID);
			addB.AddOverlayUndoActionRedo += () => redone++;
			manager.NewAction(addB);
			a.CenterPoint = new PointF(50, 60);
			manager.NewAction(new OverlayLocationUndoAction(new PointF(50, 60), new PointF(10, 10), area, a.ID));
			area.RemoveOverlay(a);
			manager.NewAction(new RemoveOverlayUndoAction(a, area, a.ID));

			// Undo runs newest first: the removal, then the move, then each add.
			manager.Undo();
			Assert.Equal(new IOverlay[] { a, b }, area.Overlays);
			manager.Undo();
			Assert.Equal(new PointF(10, 10), a.CenterPoint);
			manager.Undo();
			Assert.Equal(new IOverlay[] { a }, area.Overlays);
			Assert.Same(a, area.Selected);
			manager.Undo();
			Assert.Empty(area.Overlays);

			// Each redo of an add raises its Redo event once, which this counter records, and
			// redoing addB selects b.
			manager.Redo();
			Assert.Equal(1, redone);
			manager.Redo();
			Assert.Equal(2, redone);
			Assert.Same(b, area.Selected);
			manager.Redo();
			Assert.Equal(new PointF(50, 60), a.CenterPoint);
			manager.Redo();
			Assert.Equal(new IOverlay[] { b }, area.Overlays);
			Assert.Empty(manager.RedoList);
		}

		[Fact]
		public void NewActionDropsRedoAndKeepsTenSteps()
		{
			Area area = new Area();
			UndoManager manager = new UndoManager();
			Overlay a = new Overlay(new PointF(0, 0), new SizeF(20, 20), 0, new Bitmap(20, 20));
			area.AddOverlay(a);
			// Twelve actions each set X from i - 1 to i. Only ten stay in the undo list, and
			// undoing the last one puts X back to 11.
			for (int i = 1; i <= 12; i++)
			{
				manager.NewAction(new OverlayXUndoAction(i, i - 1, area, a.ID));
			}
			Assert.Equal(10, manager.UndoList.Count);
			manager.Undo();
			Assert.Equal(11, a.CenterPoint.X);
			// A new action after an undo empties the redo list.
			manager.NewAction(new OverlayXUndoAction(20, 11, area, a.ID));
			Assert.Empty(manager.RedoList);
		}

		[Fact]
		public void SnapshotsUndoAndRedoWithNobodyListening()
		{
			Area area = new Area();
			UndoManager manager = new UndoManager();
			Overlay first = new Overlay(new PointF(0, 0), new SizeF(20, 20), 0, new Bitmap(20, 20));
			Overlay second = (Overlay)first.Clone();
			// Each snapshot action holds the new background and the one it replaced. Undo restores
			// the replaced one, down to null, with no event handler attached.
			manager.NewAction(new TakeSnapshotUndoAction(first, null, area, first.ID));
			area.SetBackground(first);
			manager.NewAction(new TakeSnapshotUndoAction(second, first, area, second.ID));
			area.SetBackground(second);

			manager.Undo();
			Assert.Same(first, area.Background);
			manager.Undo();
			Assert.Null(area.Background);
			manager.Redo();
			Assert.Same(first, area.Background);
		}
	}
}
