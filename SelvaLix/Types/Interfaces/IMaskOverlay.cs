using System.Collections.Generic;
using System.Drawing;
using SelvaLix.Types.Rendering;

namespace SelvaLix.Types.Interfaces
{
	/// <summary>
	/// The print mask over the editing area, painted in layers that undo replays.
	/// </summary>
	public interface IMaskOverlay : IOverlay
	{
		List<MaskLayer> Layers { get; set; }
		int ViewCounter { get; set; }

		void ClearAfterViewCounter();
		void DrawMask(Graphics graph, RenderScalingInfo scalingInfo, bool isPrint, bool simulatePrint);
	}
}
