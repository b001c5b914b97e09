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
		readonly string cameraImage = Path.Combine(Path.GetTempPath(), "formmain-" + Guid.NewGuid() + ".png");
		public readonly FormMain Form;

		public FormMainFixture()
		{
			new Bitmap(64, 48).Save(cameraImage, ImageFormat.Png);
			Environment.SetEnvironmentVariable("ACCULINE_CAMERA_IMAGE", cameraImage);
			Environment.SetEnvironmentVariable("ACCULINE_PRINTERS", "Left,GTX4:Right");
			Settings.Default.CurrentPrinter = "Right";
			Settings.Default.CurrentCameraDevice = "";
			Form = new FormMain(true);
			Form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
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
	}
}
