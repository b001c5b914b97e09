// Stand-in for Lyquidity.UtilityLibrary's ruler control (not served by any registry): the members
// that the editing area sets. It draws a scale that starts at StartValue units, has Dpi * ZoomFactor
// pixels per unit, a labelled tick every MajorInterval units and nine smaller ticks between them.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lyquidity.UtilityLibrary.Controls
{
	public class RulerControl : Control
	{
		public double StartValue { get; set; }
		public enumScaleMode ScaleMode { get; set; }
		public double ZoomFactor { get; set; } = 1;
		public double Dpi { get; set; } = 96;
		public int MajorInterval { get; set; } = 1;
		public bool VerticalNumbers { get; set; }
		public enumOrientation Orientation { get; set; }

		public RulerControl()
		{
			DoubleBuffered = true;
			Font = new Font(FontFamily.GenericSansSerif, 7f);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			bool vertical = Orientation == enumOrientation.orVertical;
			int length = vertical ? Height : Width;
			int depth = vertical ? Width : Height;
			double step = MajorInterval / 10d;
			double pixelsPerStep = step * Dpi * ZoomFactor;
			if (pixelsPerStep < 1)
			{
				return;
			}
			using (Pen pen = new Pen(ForeColor))
			using (Brush brush = new SolidBrush(ForeColor))
			using (StringFormat format = new StringFormat())
			{
				if (vertical && VerticalNumbers)
				{
					format.FormatFlags = StringFormatFlags.DirectionVertical;
				}
				for (long i = (long)Math.Ceiling(StartValue / step); ; i++)
				{
					float pos = (float)((i * step - StartValue) * Dpi * ZoomFactor);
					if (pos > length)
					{
						break;
					}
					int tick = i % 10 == 0 ? depth : i % 5 == 0 ? depth / 2 : depth / 4;
					if (vertical)
					{
						g.DrawLine(pen, depth - tick, pos, depth, pos);
					}
					else
					{
						g.DrawLine(pen, pos, depth - tick, pos, depth);
					}
					if (i % 10 == 0)
					{
						string label = Math.Round(i * step, 3).ToString();
						g.DrawString(label, Font, brush, vertical ? new PointF(0, pos + 1) : new PointF(pos + 1, 0), format);
					}
				}
			}
		}
	}
}
