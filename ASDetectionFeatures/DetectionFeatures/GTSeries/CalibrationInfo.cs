namespace ASDetectionFeatures.DetectionFeatures.GTSeries
{
	/// <summary>
	/// Where the calibration chessboard lies in printer coordinates (inches from the upper left of
	/// the 24x24 area): a point of the board (in squares from its first inner corner) is scaled,
	/// turned clockwise by Angle degrees and moved by the offset. (0, 0, 0, 1, 1) leaves it as it is.
	/// Kept in sanpcal.txt.
	/// </summary>
	public class CalibrationInfo
	{
		public CalibrationInfo(double offsetX, double offsetY, double angle, double scaleX, double scaleY)
		{
			OffsetX = offsetX;
			OffsetY = offsetY;
			Angle = angle;
			ScaleX = scaleX;
			ScaleY = scaleY;
		}

		public double OffsetX { get; }
		public double OffsetY { get; }
		public double Angle { get; }
		public double ScaleX { get; }
		public double ScaleY { get; }
	}
}
