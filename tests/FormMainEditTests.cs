/*
 * Exercises FormMain's private handlers and fields through reflection on the one form
 * FormMainFixture shares: the camera image turned into the background, panel edits with undo and
 * redo, and the print buttons after paste, new and undo. Each test instance puts a fresh
 * UndoManager into Globals.MainUndoManager, so undo and redo counts start at zero in every test.
 * Overlays added here stay on the shared form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using ASUndoManagement.Types;
using DradaBex;
using LorreRel;
using SelvaLix.Code;
using SelvaLix.Printers;
using SelvaLix.Types;
using Xunit;

namespace AccuLine.Tests
{
	[Collection("FormMain")]
	public class FormMainEditTests
	{
		/// <summary>
		/// Reaches private as well as public, instance and static members.
		/// </summary>
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
		UndoManager undo = Globals.MainUndoManager = new UndoManager();
		readonly FormMain form;

		public FormMainEditTests(FormMainFixture fixture)
		{
			form = fixture.Form;
		}

		object Get(string name) => typeof(FormMain).GetField(name, Any).GetValue(form);
		void Set(string name, object value) => typeof(FormMain).GetField(name, Any).SetValue(form, value);
		object Call(string name, params object[] args) => typeof(FormMain).GetMethod(name, Any).Invoke(form, args);
		static object CallOn(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);
		/// <summary>
		/// Invokes the form's item_Click handler with this test object as sender.
		/// </summary>
		void Click(string item) => Call(item + "_Click", this, EventArgs.Empty);
		GTAlignmentArea Area => (GTAlignmentArea)Get("GTAlignmentArea");

		[Fact]
		public void CameraImageBecomesTheBackgroundWithAMaskAndUndoes()
		{
			// The calibration files, then the camera image with three L marks, as AlignmentFeatureTests draws them.
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			GT300AlignmentFeatureSet features = (GT300AlignmentFeatureSet)Get("alignmentMat");
			// Calibrated and Snapshot are private statics of AlignmentFeatureTests; the instance
			// passed to Invoke is ignored for them. The values are saved and loaded back so cal
			// and gt come from the calibration files.
			features.SaveCalibrationInfo(folder, new CalibrationInfo(0, 0, 0, 1, 1), (GTCalibrationInfo)CallOn(new AlignmentFeatureTests(), "Calibrated"));
			features.LoadCalibrationInfo(folder, out CalibrationInfo cal, out GTCalibrationInfo gt);
			Directory.Delete(folder, true);
			Area.CalInfo = cal;
			Set("gtCalInfo", gt);
			Bitmap snapshot = (Bitmap)CallOn(new AlignmentFeatureTests(), "Snapshot", new[] { 0, 1, 2 });

			// What MakeImagePlatenOnly does with the camera's still.
			Assert.Equal(0, features.FindAlignmentFeature(snapshot, (string)typeof(AlignmentFeatureTests).GetField("Lens", Any).GetValue(null), gt, false, false, out AlignmentFeatureData data).code);
			GT_BWData backData = new GT_BWData { SourceImage = snapshot, ResultImage = features.FindPlatenLocation(data, cal, gt, GTPrinters.GetGTManager(), false) };
			Common.progressManager = new BackgroundWorkerProgressManager(150);
			object[] args = { backData, false };
			// Invoke writes any ref or out argument back into args, so args[0], not backData, is
			// passed on to DisplayBackground.
			Assert.Equal(0, ((ErrorDetailes)Call("ConvertImageToTargetResolution", args)).code);
			Assert.Equal(0, ((ErrorDetailes)Call("DisplayBackground", args[0])).code);

			Overlay background = (Overlay)Area.Background;
			// The background keeps the 24x24 area's pixel size but is scaled to the page, and the
			// mask is centred and sized with it.
			Assert.Equal(features.EditablePageArea_24_X_24.Size, background.OverlaySize);
			Assert.Equal(Area.EditablePageArea.Size, new SizeF(background.ScalePixelsWidth, background.ScalePixelsHeight));
			MaskOverlay mask = (MaskOverlay)Area.MaskOverlay;
			Assert.Equal(background.CenterPoint, mask.CenterPoint);
			Assert.Equal(background.OverlaySize, new SizeF(mask.ScalePixelsWidth, mask.ScalePixelsHeight));

			// Undo removes the background and redo puts back the same object.
			Click("ToolStripMenuItemUndo");
			Assert.Null(Area.Background);
			Click("ToolStripMenuItemRedo");
			Assert.Same(background, Area.Background);
		}

		[Fact]
		public void PanelEditsUndoAndRedoOneStepEach()
		{
			Overlay overlay = new Overlay(new PointF(1000, 1000), new SizeF(400, 200), 0, new Bitmap(40, 20)) { Alpha = 191, LockAspectRatio = true };
			overlay.NewId();
			Area.AddOverlay(overlay);
			Area.SelectOverlay(overlay);
			SelectProperty panel = (SelectProperty)Get("SelectProperties");
			// Alpha 191 of 255 is about 75 percent opaque, shown as 25 transparency.
			Assert.Equal(25, panel.TrackBarTransparencyValue);

			panel.UnitNumericUpDownWidthPixelValue = 800;
			// The aspect ratio is locked, so widening 400 to 800 doubles the height to 400.
			Assert.Equal(new SizeF(800, 400), new SizeF(overlay.ScalePixelsWidth, overlay.ScalePixelsHeight));
			Assert.Equal(400, panel.UnitNumericUpDownHeightPixelValue);

			// A drag on the track bar is one step.
			MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
			CallOn(panel, "TrackBarTransparency_MouseDown", panel, press);
			panel.TrackBarTransparencyValue = 50;
			panel.TrackBarTransparencyValue = 60;
			CallOn(panel, "TrackBarTransparency_MouseUp", panel, press);
			// 60 transparency leaves 40 percent of 255: 102.
			Assert.Equal(102, overlay.Alpha);
			// The width edit and the whole drag: two steps.
			Assert.Equal(2, undo.UndoList.Count);

			// Undo refills the panel without recording the refill.
			Click("ToolStripMenuItemUndo");
			Assert.Equal(191, overlay.Alpha);
			Assert.Equal(25, panel.TrackBarTransparencyValue);
			Click("ToolStripMenuItemUndo");
			Assert.Equal(new SizeF(400, 200), new SizeF(overlay.ScalePixelsWidth, overlay.ScalePixelsHeight));
			Assert.Equal(400, panel.UnitNumericUpDownWidthPixelValue);
			// Both undone, both now on the redo list.
			Assert.Equal(new[] { 0, 2 }, new[] { undo.UndoList.Count, undo.RedoList.Count });

			Click("ToolStripMenuItemRedo");
			Assert.Equal(800, overlay.ScalePixelsWidth);
			Assert.Equal(800, panel.UnitNumericUpDownWidthPixelValue);
			Assert.Equal(new[] { 1, 1 }, new[] { undo.UndoList.Count, undo.RedoList.Count });
		}

		[Fact]
		public void KeyboardPasteAndUndoOfNewGiveThePrintButtonsBack()
		{
			Overlay overlay = new Overlay(new PointF(1000, 1000), new SizeF(400, 200), 0, new Bitmap(40, 20));
			overlay.NewId();
			Area.AddOverlay(overlay);
			Area.SelectOverlay(overlay);
			Area.selectedTool = EditTools.SELECT;
			Area.CopyOverlay();
			ToolStripMenuItem print = (ToolStripMenuItem)Get("ToolStripMenuItemPrint");

			// The buttons are put in their start state before the paste.
			Call("SetButtonsForStart");
			// OnKeyDown is protected, so the key goes in by reflection.
			CallOn(Area, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
			Assert.True(print.Enabled);
			Assert.True(((Button)Get("ButtonPrint")).Enabled);

			// A new page turns printing off; undoing it brings back print, preview and paste.
			Click("ToolStripMenuItemNew");
			Assert.False(print.Enabled);
			Click("ToolStripMenuItemUndo");
			Assert.True(print.Enabled);
			Assert.True(((ToolStripMenuItem)Get("ToolStripMenuItemPreview")).Enabled);
			Assert.True(((ToolStripMenuItem)Get("ToolStripMenuItemPaste")).Enabled);
		}
	}
}
