using System.Collections.Generic;
using System.Drawing;

namespace SelvaLix.Types
{
	/// <summary>
	/// One mask stroke: its brush and the lines and points it painted, replayed by undo and redo.
	/// </summary>
	public class MaskLayer
	{
		public MaskLayer(int weight, MaskShape shape, Color color)
		{
			Weight = weight;
			Shape = shape;
			Color = color;
			Lines = new List<PointF[]>();
			Points = new List<PointF>();
		}

		public int Weight { get; private set; }
		public MaskShape Shape { get; private set; }
		public Color Color { get; private set; }
		public List<PointF[]> Lines { get; private set; }
		public List<PointF> Points { get; private set; }
	}
}
