using System.Drawing;
using SelvaLix.Types.Rendering;

namespace SelvaLix.Types.Interfaces
{
	/// <summary>
	/// An image placed on the editing area: what the undo actions and the editing area use of an overlay.
	/// </summary>
	public interface IOverlay
	{
		int ID { get; }
		byte Alpha { get; set; }
		float Angle { get; set; }
		bool FlippedHorizontal { get; set; }
		bool LockAspectRatio { get; set; }
		float ScalePixelsWidth { get; set; }
		float ScalePixelsHeight { get; set; }
		PointF CenterPoint { get; set; }
		bool Selected { get; set; }
		float SourceX { get; }
		float SourceY { get; }
		float SourceWidth { get; }
		float SourceHeight { get; }
		Image OverlayImage { get; set; }

		void CropOverlay(float newSourceX, float newSourceY, float newSourceWidth, float newSourceHeight);
		void Draw(Graphics graph, RenderScalingInfo scalingInfo, bool isPrint, bool simulatePrint);
	}
}
