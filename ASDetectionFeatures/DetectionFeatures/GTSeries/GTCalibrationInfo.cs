using System.Collections.Generic;
using OpenCvSharp;

namespace ASDetectionFeatures.DetectionFeatures.GTSeries
{
	/// <summary>
	/// What the calibration saw through the camera: the homography from the undistorted camera
	/// image to the chessboard (in squares; CB_Matrix.yml) and where the L marks stood in that image
	/// (by corner, as AlignmentFeatureData.Features; gtSanpcal.txt).
	/// </summary>
	public class GTCalibrationInfo
	{
		public Mat Homography { get; set; }
		public Dictionary<int, Point2f> Marks { get; set; } = new Dictionary<int, Point2f>();
	}
}
