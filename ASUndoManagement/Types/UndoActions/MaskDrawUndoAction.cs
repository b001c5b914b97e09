/*
 * Undoes and redoes mask painting by redrawing the mask image from scratch. It draws the first N
 * stored layers, where N is the layer count kept as the previous or new value. Each layer draws
 * its lines with a pen of its weight and colour. It then stamps its points as filled ellipses or
 * squares of that size. Finally the mask's view counter is set to N and the selected overlay is
 * deselected.
 */
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace ASUndoManagement.Types.UndoActions
{
    public class MaskDrawUndoAction : UndoAction
    {
        public MaskDrawUndoAction(int newValue, int previousValue, IAlignmentArea referenceObject, int key) : base(newValue, previousValue, referenceObject, key)
        {
        }

        public override void Undo()
        {
            DrawMask((int)PreviousValue);
        }

        public override void Redo()
        {
            DrawMask((int)NewValue);
        }

        private void DrawMask(int layerCount)
        {
            IMaskOverlay mask = (ReferenceObject as IAlignmentArea).MaskOverlay;
            using (Graphics g = Graphics.FromImage(mask.OverlayImage))
            {
                // SourceCopy makes Clear write fully transparent pixels and makes each stroke
                // replace the pixels beneath instead of blending with them.
                g.CompositingMode = CompositingMode.SourceCopy;
                g.Clear(Color.Transparent);
                // Layers past layerCount stay stored but are not drawn, so a later Redo with a
                // larger count can show them again.
                for (int i = 0; i < layerCount; i++)
                {
                    int weight = mask.Layers[i].Weight;
                    Color color = mask.Layers[i].Color;
                    using (Pen pen = new Pen(color, weight))
                    {
                        for (int j = 0; j < mask.Layers[i].Lines.Count(); j++)
                        {
                            g.DrawLine(pen, mask.Layers[i].Lines[j][0], mask.Layers[i].Lines[j][1]);
                        }
                    }
                    using (SolidBrush brush = new SolidBrush(color))
                    for (int u = 0; u < mask.Layers[i].Points.Count(); u++)
                    {
                        // Each stamp is centred on its point. With weight 10 and point (50, 40),
                        // the box spans 45 to 55 by 35 to 45. weight / 2 is integer division, so
                        // weight 5 offsets by 2.
                        if (mask.Layers[i].Shape == MaskShape.Ellipse)
                            g.FillEllipse(brush, mask.Layers[i].Points[u].X - weight / 2, mask.Layers[i].Points[u].Y - weight / 2, weight, weight);
                        else if (mask.Layers[i].Shape == MaskShape.Rectangle)
                            g.FillRectangle(brush, mask.Layers[i].Points[u].X - weight / 2, mask.Layers[i].Points[u].Y - weight / 2, weight, weight);
                    }
                }
            }
            // Stores N on the mask so its counter matches the number of layers just drawn.
            mask.ViewCounter = layerCount;
            (ReferenceObject as IAlignmentArea).DeselectOverlay((ReferenceObject as IAlignmentArea).GetSelectedOverlay());
        }

    }
}
