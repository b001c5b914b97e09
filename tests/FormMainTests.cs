/*
 * Every test in the FormMain collection shares one main window, which the fixture builds once.
 * Before building it, the fixture writes a blank camera image, names two printers through
 * environment variables and sets the saved printer. The tests then read the window's combo boxes,
 * call its private menu handlers through reflection and query the remoting object it serves. They
 * check the printer and camera lists, the page size and unit, and the status replies. All of them
 * change the same window and shared settings, so the collection turns off parallel runs.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AccuLine.Properties;
using SelvaLix.Printers;
using Xunit;

namespace AccuLine.Tests
{
	/// <summary>
	/// One main window for all its tests: it holds the program's IPC channel, which a process can
	/// open once. The tests run alone, as they share the camera, printers and settings.
	/// </summary>
	[CollectionDefinition("FormMain", DisableParallelization = true)]
	public class FormMainCollection : ICollectionFixture<FormMainFixture>
	{
	}

	public class FormMainFixture : IDisposable
	{
		/// <summary>
		/// A Guid in the name gives each run its own image file in the temp folder.
		/// </summary>
		readonly string cameraImage = Path.Combine(Path.GetTempPath(), "formmain-" + Guid.NewGuid() + ".png");
		public readonly FormMain Form;

		public FormMainFixture()
		{
			// The blank 64x48 PNG, both variables and the settings are all in place before the
			// window is constructed and shown below.
			new Bitmap(64, 48).Save(cameraImage, ImageFormat.Png);
			Environment.SetEnvironmentVariable("ACCULINE_CAMERA_IMAGE", cameraImage);
			// Left has no model prefix and Right comes after GTX4:. The start test expects the
			// list as Left, Right and then Search.
			Environment.SetEnvironmentVariable("ACCULINE_PRINTERS", "Left,GTX4:Right");
			Settings.Default.IsUpgrade = true;
			// This is the printer the start test expects GetCurPrinter to report.
			Settings.Default.CurrentPrinter = "Right";
			Settings.Default.CurrentCameraDevice = "";
			Form = new FormMain(true);
			Form.Show();
			// Lets the messages queued by Show run before any test reads the controls.
			Application.DoEvents();
		}

		public void Dispose()
		{
			// The window is closed before its camera image is deleted.
			Form.Close();
			File.Delete(cameraImage);
		}
	}

	[Collection("FormMain")]
	public class FormMainTests
	{
		readonly FormMain form;

		public FormMainTests(FormMainFixture fixture)
		{
			form = fixture.Form;
		}

		string[] Items(string comboBox)
		{
			// Searches child controls recursively and takes the first match, so a missing name
			// throws IndexOutOfRangeException. Items are compared by their ToString text.
			return ((ComboBox)form.Controls.Find(comboBox, true)[0]).Items.Cast<object>().Select(i => i.ToString()).ToArray();
		}

		[Fact]
		public void StartListsPrintersAndCameraAndTakesTheSavedPrinter()
		{
			Assert.Equal(new[] { "Left", "Right", "Search" }, Items("ComboBoxPrinters"));
			Assert.Equal(new[] { "", "See3CAM_CU130", "Search" }, Items("ComboBoxCameras"));
			Assert.Equal("Right", GTPrinters.GetCurPrinter().Name);
			Assert.Equal(new[] { Resources.ComboBoxTemplateCreate, Resources.ComboBoxTemplateOFF }, Items("ComboBoxAutoLayout"));
		}

		[Fact]
		public void PlatenSizeAndUnitMenusChangeThePageAndThePanel()
		{
			System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			DradaBex.GTAlignmentArea area = (DradaBex.GTAlignmentArea)form.Controls.Find("GTAlignmentArea", true)[0];
			// The menu handlers are private, so they are looked up by name and invoked with the
			// form as sender. A 10x12 platen gives a 2000 x 2400 page, which is 200 units per
			// inch; 14x16 below gives 2800 x 3200.
			typeof(FormMain).GetMethod("ToolStripMenuItemTenByTwelve_Click", any).Invoke(form, new object[] { form, EventArgs.Empty });
			Assert.Equal(SelvaLix.Types.PlatenSize.SIZE_10_X_12, GTPrinters.GetGTManager().GetPlatenSize());
			Assert.Equal(new SizeF(2000, 2400), area.EditablePageArea.Size);

			typeof(FormMain).GetMethod("ToolStripMenuItemCentimeters_Click", any).Invoke(form, new object[] { form, EventArgs.Empty });
			DradaBex.SelectProperty panel = (DradaBex.SelectProperty)typeof(FormMain).GetField("SelectProperties", any).GetValue(form);
			Assert.Equal(DradaBex.UnitType.Centimeter, panel.UnitNumericUpDownHeightCurrentUnitType);

			typeof(FormMain).GetMethod("ToolStripMenuItemFourteenBySixteen_Click", any).Invoke(form, new object[] { form, EventArgs.Empty });
			Assert.Equal(new SizeF(2800, 3200), area.EditablePageArea.Size);
		}

		[Fact]
		public void TheServedObjectReachesTheWindowAndIsRefusedWhileItIsNotIdle()
		{
			// The object served at ipc://AccuLineProcess/TakeSnapshot (Mono lets no client of it into the serving process).
			AccuLineApi.Remoting.RemoteTakeSnapshot remote = (AccuLineApi.Remoting.RemoteTakeSnapshot)typeof(FormMain).GetField("remObjTakeSnapshot", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
			// The status is set directly and AccuLineReady returns it as an int. The two snapshot
			// calls must return the codes pinned here for the ready and disconnected states.
			form.status = SelvaLix.Types.Status.IsReady;
			Assert.Equal((int)SelvaLix.Types.Status.IsReady, remote.AccuLineReady());
			Assert.Equal(-6005, remote.TakeSnapshotWithInfo(Path.GetTempPath(), false, false));
			form.status = SelvaLix.Types.Status.Disconnect;
			Assert.Equal(-5004, remote.TakeSnapshot(Path.GetTempPath(), false));
		}
	}
}
