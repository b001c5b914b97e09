/*
 * Shows a separate display bitmap under the crop shading and handles inherited from CropPanel, and
 * outlines the selected overlay with a rotated frame and a "Selected" label.
 * SetCreateTemplatePanel supplies the bitmap, base overlay, editable area and offset; until then
 * baseOverlay is null and painting draws nothing. Painting reads selectedOverlay, set through
 * SetSelectedOverlay, and maps its coordinates onto the bitmap by subtracting the editable area
 * origin and offset, then scaling to panel pixels.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using LorreRel;
using SelvaLix.Code;
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;

namespace DradaBex
{
    /// <summary>
    /// 「SetCreateTemplatePanel」メソッドで、表示するDrawableのListを渡して処理を行ってください。
    /// </summary>
    public class CreateTemplatePanel : CropPanel
    {
        // 表示するDrawableのリスト
        List<IOverlay> overlays;

        // クリック等で選択しているオーバーレイ
        Overlay selectedOverlay;

        // 編集可能な範囲
        RectangleF editableArea;

        // 編集可能範囲のオフセット
        PointF editableAreaOffset;

        /// <summary>
        /// Drawableのリストを設定する
        /// </summary>
        public void SetCreateTemplatePanel(Overlay overlay, List<IOverlay> images, Bitmap display, RectangleF area, PointF offset)
        {
            displayImage = display;
            baseOverlay = overlay;
            overlays = images;
            editableArea = area;
            editableAreaOffset = offset;
            // SetParam must come before SetCropHandlePoints, because the handle positions are the
            // source rectangle multiplied by the scale factor it computes. InitCropHandlePoints
            // then always insets the source rectangle by a tenth of its size on each side.
            SetParam();
			SetCropHandlePoints();
			InitCropHandlePoints();
		}

        /// <summary>
        /// メンバ変数の設定
        /// </summary>
        private void SetParam()
        {
            this.imageToDisplayScaleFactor = 1;

            //Overlayの表示寸法・位置参照用
            if (this.baseOverlay != null)
            {
	            // this.Heightと画像サイズの割合を導く
	            if (this.Height / (float)displayImage.Height > this.Width / (float)displayImage.Width)
	            {
	                this.imageToDisplayScaleFactor = this.Width / (float)displayImage.Width;
                    this.overlayToImageScaleFactor = displayImage.HorizontalResolution / 200.0F;
	            }
	            else
	            {
	                this.imageToDisplayScaleFactor = this.Height / (float)displayImage.Height;
                    this.overlayToImageScaleFactor = displayImage.VerticalResolution / 200.0F;
	            }
                
	            this.displayImageWidth = displayImage.Width * this.imageToDisplayScaleFactor;
	            this.displayImageHeight = displayImage.Height * this.imageToDisplayScaleFactor;

				sourceMinSize = new SizeF(0.05f * displayImage.HorizontalResolution, 0.05f * displayImage.VerticalResolution);

				// No ScalePixels-to-Source ratio enters here, so MinSize reduces to sourceMinSize
				// divided by overlayToImageScaleFactor. At 96 dpi on both axes, sourceMinSize is
				// 4.8 and the factor 0.48, giving a 10 by 10 minimum in image pixels; with equal
				// resolutions it is 10 for any dpi.
				resizeOverlayImageSize = new SizeF(displayImage.Width * this.overlayToImageScaleFactor, displayImage.Height * overlayToImageScaleFactor);

				MinSize = new SizeF(sourceMinSize.Width * (displayImage.Width / resizeOverlayImageSize.Width),
									sourceMinSize.Height * (displayImage.Height / resizeOverlayImageSize.Height));

				// The mask matches the displayed image size, truncated to whole pixels, and is
				// reused by DrawMarker on every paint; an earlier panel's mask is freed.
				this.mask?.Dispose();
				this.mask = new Bitmap((int)this.displayImageWidth, (int)this.displayImageHeight);
            }
            else
            {
                Common.LogError(-4021, Properties.Resources.ErrNoImgSelect);
                MessageBox.Show(Properties.Resources.ErrNoImgSelect + "(-4021)");
            }
        }

        /// <summary>
        /// 選択しているオーバーレイを変更する
        /// 全体のオーバーレイの移動を禁止させるための処理
        /// </summary>
        public void SetSelectedOverlay(Overlay overlay)
        {
            this.selectedOverlay = overlay;
        }

        /// <summary>
        /// 現在選択しているオーバーレイのサイズ枠を描画する
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.baseOverlay != null)
            {
                // CropPanel.OnPaint has already drawn the image and marker. Drawing the bitmap
                // again covers that first marker, so the frame and label go onto a plain image and
                // the final DrawMarker lands on top.
                e.Graphics.DrawImage(displayImage, new RectangleF(0, 0, displayImageWidth, displayImageHeight));

                // 現在選択しているオーバーレイのサイズ枠
                PointF[] points = Common.RotatePointCoords(
                    selectedOverlay.CenterPoint,
                    new SizeF(selectedOverlay.ScalePixelsWidth, selectedOverlay.ScalePixelsHeight),
                    selectedOverlay.AngleRadians);

                // Example of the mapping: X 500 with area X 100, offset 20 and factor 0.5 gives
                // (500 - 120) * 0.5 = 190 panel pixels.
                for (int i = 0; i < points.Length; i++)
                {
                    points[i].X = points[i].X - (editableArea.X + editableAreaOffset.X);
                    points[i].Y = points[i].Y - (editableArea.Y + editableAreaOffset.Y);
                    points[i].X *= imageToDisplayScaleFactor;
                    points[i].Y *= imageToDisplayScaleFactor;
                }
                // Points 0, 2, 4 and 6 are joined and point 0 is repeated to close the outline. A
                // solid white pass followed by a black pass dashed 3 on, 3 off leaves alternating
                // black and white dashes, which show on both light and dark images.
                e.Graphics.DrawLines(Pens.White, new[] { points[0], points[2], points[4], points[6], points[0] });
                Pen blackPen = new Pen(Color.Black, 1);
                blackPen.DashPattern = new[] { 3.0F, 3.0F, 3.0F, 3.0F };
                blackPen.DashStyle = DashStyle.Custom;
                e.Graphics.DrawLines(blackPen, new[] { points[0], points[2], points[4], points[6], points[0] });
                blackPen.Dispose();

                // 「Selected」文字列の表示
                string selectString = "Selected";
                SizeF selectStringSize = e.Graphics.MeasureString(selectString, this.Font);
                int offset = 12;
                Bitmap selectStringImage = new Bitmap((int)selectStringSize.Width + offset, (int)selectStringSize.Height + offset / 2);
                using (Graphics graphics = Graphics.FromImage(selectStringImage))
                using (Pen framePen = new Pen(Color.Black, 2))
                {
                    graphics.FillRectangle(Brushes.White, new Rectangle(0, 0, selectStringImage.Width, selectStringImage.Height));
                    graphics.DrawRectangle(framePen, new Rectangle(1, 1, selectStringImage.Width - 1, selectStringImage.Height - 1));
                    graphics.DrawString(selectString, this.Font, Brushes.Black, new PointF(offset / 2, offset / 2 - 2));
                }

                // The label rectangle is rotated by the overlay angle about its own centre, then
                // shifted so that its point 6 lands on frame point 0. DrawImage takes the three
                // points as upper-left, upper-right and lower-left, so the label's lower-left
                // corner sits on frame point 0, turned with the frame.
                PointF[] stringPoint = Common.RotatePointCoords(new PointF(selectStringImage.Width / 2, selectStringImage.Height / 2), new SizeF(selectStringImage.Width, selectStringImage.Height), selectedOverlay.AngleRadians);
                float distanceX = stringPoint[6].X - points[0].X;
                float distanceY = stringPoint[6].Y - points[0].Y;
                stringPoint = Common.ShiftPointCoords(stringPoint, distanceX, distanceY);
                e.Graphics.DrawImage(selectStringImage, new[] { stringPoint[0], stringPoint[2], stringPoint[6] });
                selectStringImage.Dispose();

				DrawMarker(e.Graphics);
			}
        }
    }
}
