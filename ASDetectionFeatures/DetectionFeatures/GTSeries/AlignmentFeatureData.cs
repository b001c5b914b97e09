using System.Collections.Generic;
using OpenCvSharp;

namespace ASDetectionFeatures.DetectionFeatures.GTSeries
{
	/// <summary>
	/// The L marks found in a snapshot by corner of the mat (0 upper left, 1 upper right, 2 lower
	/// right, 3 lower left), each at its outer corner in the undistorted snapshot (Image).
	/// </summary>
	public class AlignmentFeatureData
	{
		public Dictionary<int, Point2f> Features { get; set; } = new Dictionary<int, Point2f>();
		public Mat Image { get; set; }
		public bool IsUSB30 { get; set; }
	}
}
