namespace SelvaLix.Types.Rendering
{
	/// <summary>
	/// Scale factors between the editing area's world units (200 per inch) and the drawing surface.
	/// </summary>
	public struct RenderScalingInfo
	{
		public float GlobalScaleFactorX { get; set; }
		public float GlobalScaleFactorY { get; set; }
		public float DrawingAreaToImageScaleFactor { get; set; }
		public float Zoom { get; set; }
	}
}
