using System.Drawing;

namespace ASDetectionFeatures.DetectionFeatures.GTSeries
{
	/// <summary>
	/// A snapshot on its way to the background: the camera frame and the platen image made from it.
	/// </summary>
	public class GT_BWData
	{
		public Bitmap SourceImage { get; set; }
		public Image ResultImage { get; set; }
		public bool IsError { get; set; }
	}
}
