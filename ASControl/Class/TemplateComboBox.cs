/*
 * Owner-draws the combo box's items, drawing a gray separator line under any item whose text
 * matches either of the two strings passed to the constructor. InitTemplateComboBox must be called
 * after construction, because it turns on owner drawing, hooks the draw handler and computes the
 * text offset.
 */
using System.Drawing;
using System.Windows.Forms;
namespace ASControl.Class
{
    internal class TemplateComboBox:ComboBox
    {
        Point textPosition;
        string template2;
        string create;
        public TemplateComboBox(string template2,string create)
        {
            this.template2 = template2;
            this.create = create;
        }
        public void InitTemplateComboBox(int itemHeight)
        {
            // 设置绘制模式为自绘制
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.ItemHeight = itemHeight;
            this.DrawItem += TemplateComboBox_DrawItem;
             // The offset roughly centers the text vertically. For example, an itemHeight of 24
             // and a 9pt font give (24-9)/2-2 = 5.
             textPosition = new Point(3, (itemHeight - (int)Font.Size) / 2-2);
        }
        private void TemplateComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            ComboBox combo = (ComboBox)sender;
            // An index of -1 means no item is being drawn, so the box's current Text is used.
            string text = (e.Index > -1) ? combo.Items[e.Index].ToString() : combo.Text;

            // 绘制文字
            if (text == template2 || text == create)
            {
                // The separator is skipped when drawing the edit field, so it appears only in the
                // dropdown list.
                if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
                {
                    e.Graphics.DrawLine(System.Drawing.Pens.Gray, 0, e.Bounds.Y + e.Bounds.Height - 1, e.Bounds.Width, e.Bounds.Y + e.Bounds.Height - 1);
                }
            }
            Brush brush = new SolidBrush(combo.ForeColor);
            e.Graphics.DrawString(text, combo.Font, brush, e.Bounds.X + textPosition.X, e.Bounds.Y + textPosition.Y);
            brush.Dispose();

        }
    }
}
