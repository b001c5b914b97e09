/*
 * Lets the user drag eight handles to set a base overlay's source rectangle (SourceX, SourceY,
 * SourceWidth, SourceHeight), shown over the overlay's image scaled to fit the panel. SetCropPanel
 * stores the overlay, derives the display scale and minimum crop size, and may inset the
 * rectangle. Mouse handling works as a small state machine. While idle, OnMouseMove hit-tests the
 * handles; a left press on one starts a resize, and later left-button moves write the new
 * rectangle straight into the overlay, raise CropAreaChanged and repaint. Handle positions are
 * rebuilt from the overlay before each hit test and paint, so they follow its current values.
 */
using System;
using System.Linq;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using LorreRel;
using SelvaLix.Code;
using SelvaLix.Types;

namespace DradaBex
{
	/// <summary>
	/// あるオーバーレイをトリミングする際に使用するパネルクラス(System.Windows.Forms.Panelクラスを継承)である。
	/// </summary>
	[Serializable]
	public class CropPanel : Panel
	{
		/// <summary>
		/// CropAreaのサイズ変更イベントを呼び出す際のデリゲート
		/// </summary>
		public delegate void CropAreaChangedEventHandler();

		/// <summary>
		/// CropAreaのサイズ変更イベント
		/// </summary>
		public event CropAreaChangedEventHandler CropAreaChanged;

		/// <summary>
		/// Holds the eight handle centres in panel pixels and builds two rectangles per handle. W
		/// is a 10x10 square (2r) centred on the point, used for painting and for hit testing. B is
		/// an r-sized part of it on the side facing into the crop area, e.g. the lower-right
		/// quarter for UpperLeft and the bottom half for TopCenter.
		/// </summary>
		private class HandlePoints
		{
			/// <summary>
			/// Half a handle's side; changing it resizes every drawn handle and every hit area
			/// together.
			/// </summary>
			private int r = 5;
			private int length
			{
				get
				{
					return r * 2;
				}
			}

			public PointF UpperLeft { get; set; }
			public PointF UpperRight { get; set; }
			public PointF LowerLeft { get; set; }
			public PointF LowerRight { get; set; }
			public PointF TopCenter { get; set; }
			public PointF BottomCenter { get; set; }
			public PointF LeftCenter { get; set; }
			public PointF RightCenter { get; set; }

			public Rectangle cropperUpperLeftB
			{
				get
				{
					return new Rectangle((int)UpperLeft.X, (int)UpperLeft.Y, r, r);
				}
			}
			public Rectangle cropperUpperLeftW
			{
				get
				{
					return new Rectangle((int)UpperLeft.X - r, (int)UpperLeft.Y - r, length, length);
				}
			}

			public Rectangle cropperUpperRightB
			{
				get
				{
					return new Rectangle((int)UpperRight.X - r, (int)UpperRight.Y, r, r);
				}
			}
			public Rectangle cropperUpperRightW
			{
				get
				{
					return new Rectangle((int)UpperRight.X - r, (int)UpperRight.Y - r, length, length);
				}
			}

			public Rectangle cropperLowerLeftB
			{
				get
				{
					return new Rectangle((int)LowerLeft.X, (int)LowerLeft.Y - r, r, r);
				}
			}
			public Rectangle cropperLowerLeftW
			{
				get
				{
					return new Rectangle((int)LowerLeft.X - r, (int)LowerLeft.Y - r, length, length);
				}
			}

			public Rectangle cropperLowerRightB
			{
				get
				{
					return new Rectangle((int)LowerRight.X - r, (int)LowerRight.Y - r, r, r);
				}
			}
			public Rectangle cropperLowerRightW
			{
				get
				{
					return new Rectangle((int)LowerRight.X - r, (int)LowerRight.Y - r, length, length);
				}
			}

			public Rectangle cropperTopCenterB
			{
				get
				{
					return new Rectangle((int)TopCenter.X - r, (int)TopCenter.Y, length, r);
				}
			}
			public Rectangle cropperTopCenterW
			{
				get
				{
					return new Rectangle((int)TopCenter.X - r, (int)TopCenter.Y - r, length, length);
				}
			}

			public Rectangle cropperBottomCenterB
			{
				get
				{
					return new Rectangle((int)BottomCenter.X - r, (int)BottomCenter.Y - r, length, r);
				}
			}
			public Rectangle cropperBottomCenterW
			{
				get
				{
					return new Rectangle((int)BottomCenter.X - r, (int)BottomCenter.Y - r, length, length);
				}
			}

			public Rectangle cropperLeftCenterB
			{
				get
				{
					return new Rectangle((int)LeftCenter.X, (int)LeftCenter.Y - r, r, length);
				}
			}
			public Rectangle cropperLeftCenterW
			{
				get
				{
					return new Rectangle((int)LeftCenter.X - r, (int)LeftCenter.Y - r, length, length);
				}
			}

			public Rectangle cropperRightCenterB
			{
				get
				{
					return new Rectangle((int)RightCenter.X - r, (int)RightCenter.Y - r, r, length);
				}
			}
			public Rectangle cropperRightCenterW
			{
				get
				{
					return new Rectangle((int)RightCenter.X - r, (int)RightCenter.Y - r, length, length);
				}
			}

			public HandlePoints()
			{
				UpperLeft = new PointF(0, 0);
				UpperRight = new PointF(0, 0);
				LowerLeft = new PointF(0, 0);
				LowerRight = new PointF(0, 0);
				TopCenter = new PointF(0, 0);
				BottomCenter = new PointF(0, 0);
				LeftCenter = new PointF(0, 0);
				RightCenter = new PointF(0, 0);
			}	
		}

	    /// <summary>
	    /// The handle the cursor was last over while idle. OnMouseDown decides from this value
	    /// rather than from the click position, and it stays fixed during a drag, so the same edges
	    /// keep moving.
	    /// </summary>
	    private MouseOverlayLocationStatus CurrentMouseLocationStatus = MouseOverlayLocationStatus.None;
		/// <summary>
		/// None while idle; OverlayResize from a left press on a handle until a move arrives
		/// without the left button.
		/// </summary>
		private DragAndDropState CurrentDragAndDropState = DragAndDropState.None;

        /// <summary>
        /// コンストラクタ
        /// アプリケーション起動時に　SetCropPanel　メソッドで基底画像をセットして使用してください。
        /// </summary>
        public CropPanel()
		{
            this.DoubleBuffered = true;
			CropHandlePoints = new HandlePoints();
		}

		/// <summary>
		/// 基底画像のセットを行います。
		/// </summary>
		public void SetCropPanel(Overlay overlay)
		{
			SetOverlay(overlay);
			if (overlay == null)
			{
				return;
			}
			SetCropHandlePoints();
			// Only a source rectangle covering the whole image is inset, so an already cropped
			// rectangle is kept. Example: a 1000x800 image becomes X 100, Y 80, 800 by 640.
			if (overlay.SourceX == 0 && overlay.SourceY == 0 && overlay.SourceWidth == overlay.OverlayImage.Width && overlay.SourceHeight == overlay.OverlayImage.Height)
			{
				InitCropHandlePoints();
			}
		}

		protected Bitmap displayImage;
        protected float displayImageWidth;
        protected float displayImageHeight;
        /// <summary>
        /// Panel pixels per image pixel. Dividing a mouse position by it gives image coordinates,
        /// and multiplying a source coordinate by it gives panel coordinates.
        /// </summary>
        protected float imageToDisplayScaleFactor;
        /// <summary>
        /// Image resolution divided by 200, taken from the axis that limits the fit.
        /// </summary>
        protected float overlayToImageScaleFactor;

		public Overlay baseOverlay
		{
			get;
			set;
		}

		HandlePoints CropHandlePoints;

        /// <summary>
        /// Transparent layer the size of the displayed image, shaded outside the crop rectangle and
        /// drawn over the image on each paint.
        /// </summary>
        protected Bitmap mask;

		protected SizeF sourceMinSize;

		protected SizeF resizeOverlayImageSize;

        /// <summary>
        /// 領域の最小サイズ
        /// </summary>
        protected SizeF MinSize;

        /// <summary>
        /// 画像設定
        /// </summary>
		private void SetOverlay(Overlay overlay)
		{
			if (overlay != null)
			{
				this.baseOverlay = overlay;

				this.displayImage = (Bitmap)baseOverlay.OverlayImage;
				this.imageToDisplayScaleFactor = 1;

                //Overlayの表示寸法・位置参照用
                if (this.baseOverlay != null)
                {
                    // this.Heightと画像サイズの割合を導く
                    if (this.Height / (float)displayImage.Height > this.Width / (float)displayImage.Width)
                    {
                        this.imageToDisplayScaleFactor = this.Width / (float)displayImage.Width;
                        overlayToImageScaleFactor = displayImage.HorizontalResolution / 200.0f;
                    }
                    else
                    {
                        this.imageToDisplayScaleFactor = this.Height / (float)displayImage.Height;
                        overlayToImageScaleFactor = displayImage.VerticalResolution / 200.0f;
                    }

                    this.displayImageWidth = displayImage.Width * this.imageToDisplayScaleFactor;
                    this.displayImageHeight = displayImage.Height * this.imageToDisplayScaleFactor;

	                sourceMinSize = new SizeF(0.05f * displayImage.HorizontalResolution, 0.05f * displayImage.VerticalResolution);

					// In MinSize below, displayImage.Width cancels, leaving sourceMinSize divided
					// by (ScalePixelsWidth / SourceWidth) times overlayToImageScaleFactor.
					// Example: at 200 dpi, sourceMinSize is 10 and the factor is 1; with
					// ScalePixelsWidth twice SourceWidth, MinSize.Width is 5.
					resizeOverlayImageSize = new SizeF(displayImage.Width * (baseOverlay.ScalePixelsWidth / baseOverlay.SourceWidth) * overlayToImageScaleFactor,
													   displayImage.Height * (baseOverlay.ScalePixelsHeight / baseOverlay.SourceHeight) * overlayToImageScaleFactor);

					MinSize = new SizeF(sourceMinSize.Width * (displayImage.Width / resizeOverlayImageSize.Width), 
										sourceMinSize.Height * (displayImage.Height / resizeOverlayImageSize.Height));

                    this.mask = new Bitmap((int)this.displayImageWidth, (int)this.displayImageHeight);
                }
			}
            else
            {
                Common.LogError(-4021, Properties.Resources.ErrNoImgSelect);
                MessageBox.Show(Properties.Resources.ErrNoImgSelect + "(-4021)");
            }
		}

		/// <summary>
		/// 各制御座標を設定する
		/// </summary>
		protected void SetCropHandlePoints()
		{
			// Indices follow the clockwise order CalcCropSectionPoints returns, starting at the
			// upper-left corner; an override must keep that order.
			PointF[] cropSectionPoints = CalcCropSectionPoints();

			CropHandlePoints.UpperLeft		= cropSectionPoints[0];
			CropHandlePoints.TopCenter		= cropSectionPoints[1];
			CropHandlePoints.UpperRight		= cropSectionPoints[2];
			CropHandlePoints.RightCenter	= cropSectionPoints[3];
			CropHandlePoints.LowerRight		= cropSectionPoints[4];
			CropHandlePoints.BottomCenter	= cropSectionPoints[5];
			CropHandlePoints.LowerLeft		= cropSectionPoints[6];
			CropHandlePoints.LeftCenter		= cropSectionPoints[7];
		}

		/// <summary>
		/// Moves SourceX and SourceY in by a tenth of the size and shrinks width and height by two
		/// tenths, keeping the rectangle centred. It changes the overlay itself, so each call
		/// shrinks the rectangle again.
		/// </summary>
		protected void InitCropHandlePoints()
		{
			float initX = baseOverlay.SourceWidth / 10.0f;
			float initY = baseOverlay.SourceHeight / 10.0f;

			baseOverlay.SourceX = initX;
			baseOverlay.SourceY = initY;
			baseOverlay.SourceWidth = baseOverlay.SourceWidth - initX * 2;
			baseOverlay.SourceHeight = baseOverlay.SourceHeight - initY * 2;
		}

        /// <summary>
        /// 画像上のマウスクリック時のイベント
        /// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button == MouseButtons.Left)
			{
				// Each handle case does the same thing. With an overlay present, a left press over
				// any of the eight handles starts a resize, and a press elsewhere leaves the state
				// unchanged.
				switch (CurrentMouseLocationStatus)
				{
					case MouseOverlayLocationStatus.UpperLeftHandle:
					    // 範囲未選択
						if( this.baseOverlay == null )
						{
							break;
						}
						CurrentDragAndDropState = DragAndDropState.OverlayResize;
						break;
					    
                    case MouseOverlayLocationStatus.TopCenterHandle:
					    // 範囲未選択
						if( this.baseOverlay == null )
						{
							break;
						}
						CurrentDragAndDropState = DragAndDropState.OverlayResize;
						break;
					    
                    case MouseOverlayLocationStatus.UpperRightHandle:
					    // 範囲未選択
						if( this.baseOverlay == null )
						{
							break;
						}
						CurrentDragAndDropState = DragAndDropState.OverlayResize;
						break;
					    
                    case MouseOverlayLocationStatus.RightCenterHandle:
					    // 範囲未選択
						if( this.baseOverlay == null )
						{
							break;
						}
						CurrentDragAndDropState = DragAndDropState.OverlayResize;
						break;

                    case MouseOverlayLocationStatus.LowerRightHandle:
					    // 範囲未選択
						if( this.baseOverlay == null )
						{
							break;
						}
						CurrentDragAndDropState = DragAndDropState.OverlayResize;
						break;

                    case MouseOverlayLocationStatus.BottomCenterHandle:
					    // 範囲未選択
						if( this.baseOverlay == null )
						{
							break;
						}
						CurrentDragAndDropState = DragAndDropState.OverlayResize;
						break;

                    case MouseOverlayLocationStatus.LowerLeftHandle:
					    // 範囲未選択
						if( this.baseOverlay == null )
						{
							break;
						}
						CurrentDragAndDropState = DragAndDropState.OverlayResize;
						break;

                    case MouseOverlayLocationStatus.LeftCenterHandle:
					    // 範囲未選択
						if( this.baseOverlay == null )
						{
							break;
						}
						CurrentDragAndDropState = DragAndDropState.OverlayResize;
						break;

					default:
						break;
				}
			}
		}

        /// <summary>
        /// 画像上でのマウスクリック状態でのドラッグイベント
        /// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point mouseLocation = new Point(e.X, e.Y);

			// Negative positions are clamped to zero so that dragging past the left or top edge
			// yields image coordinates of zero. Positions past the right or bottom are limited
			// later by the image size.
			if (mouseLocation.X < 0)
			{
				mouseLocation.X = 0;
			}
			if (mouseLocation.Y < 0)
			{
				mouseLocation.Y = 0;
			}
			// A drag ends on the first move reported without the left button, and the same call
			// then goes on to hover tracking.
			if (e.Button != MouseButtons.Left)
			{
				CurrentDragAndDropState = DragAndDropState.None;
			}

            // マウスカーソルのクロスの状態変更処理
			if (CurrentDragAndDropState == DragAndDropState.None)
			{

				if (this.baseOverlay != null)
				{
					// The status is refreshed only while idle, so during a drag the cursor may
					// leave the handle without changing which edges move.
					CurrentMouseLocationStatus = GetMouseLocationStatus(mouseLocation);

					switch (CurrentMouseLocationStatus)
					{
						case MouseOverlayLocationStatus.UpperLeftHandle:
							this.Cursor = Cursors.Cross;
							break;

						case MouseOverlayLocationStatus.TopCenterHandle:
							this.Cursor = Cursors.Cross;
							break;

						case MouseOverlayLocationStatus.UpperRightHandle:
							this.Cursor = Cursors.Cross;
							break;

						case MouseOverlayLocationStatus.LowerRightHandle:
							this.Cursor = Cursors.Cross;
							break;

						case MouseOverlayLocationStatus.LowerLeftHandle:
							this.Cursor = Cursors.Cross;
							break;

						case MouseOverlayLocationStatus.RightCenterHandle:
							this.Cursor = Cursors.Cross;
							break;

						case MouseOverlayLocationStatus.BottomCenterHandle:
							this.Cursor = Cursors.Cross;
							break;

						case MouseOverlayLocationStatus.LeftCenterHandle:
							this.Cursor = Cursors.Cross;
							break;

						default:
							this.Cursor = Cursors.Default;
							break;
					}

					base.OnMouseMove(e);
				}
			}
            // マウスクリック中のドラッグ処理
            else
			{
				// ドラッグ中 : 拡大・縮小時
				if (CurrentDragAndDropState == DragAndDropState.OverlayResize)
				{
                    // Mouse position in image pixels, e.g. (300, 200) at factor 0.5 becomes (600,
                    // 400).
                    PointF imageDisplayMouseClickPoint = new PointF(mouseLocation.X / imageToDisplayScaleFactor, mouseLocation.Y / imageToDisplayScaleFactor);
					SizeF newSize = new SizeF(0, 0);
					float newX = 0;
					float newY = 0;

					switch (CurrentMouseLocationStatus)
					{
						case MouseOverlayLocationStatus.UpperLeftHandle:
							newX = imageDisplayMouseClickPoint.X;
							newY = imageDisplayMouseClickPoint.Y;
							// SourceWidth - (Width - SourceX) + (Width - newX) reduces to SourceX
							// + SourceWidth - newX, which keeps the right edge fixed while the
							// left edge follows the mouse. Example: X 100, width 800 and newX 150
							// give width 750 with the right edge still at 900. Heights use the
							// same form with the bottom edge fixed.
							newSize = new SizeF(baseOverlay.SourceWidth - (displayImage.Width - baseOverlay.SourceX) + (displayImage.Width - newX),
												baseOverlay.SourceHeight - (displayImage.Height - baseOverlay.SourceY) + (displayImage.Height - newY));
							break;

						case MouseOverlayLocationStatus.UpperRightHandle:
							newX = baseOverlay.SourceX;
							newY = imageDisplayMouseClickPoint.Y;
							newSize = new SizeF(imageDisplayMouseClickPoint.X - baseOverlay.SourceX,
												baseOverlay.SourceHeight - (displayImage.Height - baseOverlay.SourceY) + (displayImage.Height - newY));
							break;

						case MouseOverlayLocationStatus.LowerRightHandle:
							newX = baseOverlay.SourceX;
							newY = baseOverlay.SourceY;
							// The origin stays and the size is the mouse position minus the
							// origin: mouse (600, 400) with origin (100, 80) gives 500 by 320.
							newSize = new SizeF(imageDisplayMouseClickPoint.X - baseOverlay.SourceX,
												imageDisplayMouseClickPoint.Y - baseOverlay.SourceY);
							break;

						case MouseOverlayLocationStatus.LowerLeftHandle:
							newX = imageDisplayMouseClickPoint.X;
							newY = baseOverlay.SourceY;
							newSize = new SizeF(baseOverlay.SourceWidth - (displayImage.Width - baseOverlay.SourceX) + (displayImage.Width - newX),
												imageDisplayMouseClickPoint.Y - baseOverlay.SourceY);
							break;

						case MouseOverlayLocationStatus.TopCenterHandle:
							newX = baseOverlay.SourceX;
							newY = imageDisplayMouseClickPoint.Y;
							newSize = new SizeF(baseOverlay.SourceWidth,
												baseOverlay.SourceHeight - (displayImage.Height - baseOverlay.SourceY) + (displayImage.Height - newY));
							break;

						case MouseOverlayLocationStatus.RightCenterHandle:
							newX = baseOverlay.SourceX;
							newY = baseOverlay.SourceY;
							newSize = new SizeF(imageDisplayMouseClickPoint.X - baseOverlay.SourceX, baseOverlay.SourceHeight);
							break;

						case MouseOverlayLocationStatus.BottomCenterHandle:
							newX = baseOverlay.SourceX;
							newY = baseOverlay.SourceY;
							newSize = new SizeF(baseOverlay.SourceWidth, imageDisplayMouseClickPoint.Y - baseOverlay.SourceY);
							break;

						case MouseOverlayLocationStatus.LeftCenterHandle:
							newX = imageDisplayMouseClickPoint.X;
							newY = baseOverlay.SourceY;
							newSize = new SizeF(baseOverlay.SourceWidth - (displayImage.Width - baseOverlay.SourceX) + (displayImage.Width - newX),
												baseOverlay.SourceHeight);
							break;
					}

					// 位置の補正
					if (newX < 0)
					{
						baseOverlay.SourceX = 0;
						newX = 0;
					}
					else if (newX > baseOverlay.SourceX + baseOverlay.SourceWidth - MinSize.Width)
					{
						baseOverlay.SourceX += baseOverlay.SourceWidth - MinSize.Width;
					}
					else
					{
						baseOverlay.SourceX = newX;
					}

					if (newY < 0)
					{
						baseOverlay.SourceY = 0;
						newY = 0;
					}
					else if (newY > baseOverlay.SourceY + baseOverlay.SourceHeight - MinSize.Height)
					{
						baseOverlay.SourceY += baseOverlay.SourceHeight - MinSize.Height;
					}
					else
					{
						baseOverlay.SourceY = newY;
					}

					// サイズの補正
					if (newSize.Width > baseOverlay.OverlayImage.Width - baseOverlay.SourceX)
					{
						baseOverlay.SourceWidth = baseOverlay.OverlayImage.Width - baseOverlay.SourceX;
					}
					else if (newSize.Width < MinSize.Width)
					{
						newSize.Width = MinSize.Width;
						baseOverlay.SourceWidth = MinSize.Width;
					}
					else
					{
						baseOverlay.SourceWidth = newSize.Width;
					}

					if (newSize.Height > baseOverlay.OverlayImage.Height - baseOverlay.SourceY)
					{
						baseOverlay.SourceHeight = baseOverlay.OverlayImage.Height - baseOverlay.SourceY;
					}
					else if (newSize.Height < MinSize.Height)
					{
						newSize.Height = MinSize.Height;
						baseOverlay.SourceHeight = MinSize.Height;
					}
					else
					{
						baseOverlay.SourceHeight = newSize.Height;
					}
				}
			    // Raised on each move during a drag, even when clamping left the rectangle
			    // unchanged. The Refresh below repaints on every move, dragging or not.
			    if(CropAreaChanged != null)
			    {
					CropAreaChanged();
			    }
				base.OnMouseMove(e);
			}
            this.Refresh();
		}

        /// <summary>
        /// 長方形の四隅の小正方形上にマウスが乗っているかを判定するメソッド
        /// </summary>
        /// <param name="mouseLocation">mouseクリック位置</param>
        /// <remarks>
        /// 四隅の小正方形などの上にマウスがあると特別な変更動作 長方形の形が変わるなど の態勢がはいる
        /// </remarks>
        public MouseOverlayLocationStatus GetMouseLocationStatus(Point mouseLocation)
		{
			// Handle points are rebuilt first so the test uses the overlay's current source
			// rectangle.
			SetCropHandlePoints();

			// Corners are tested before edge centres and the first hit wins. When a small crop
			// area makes the 10x10 squares overlap, a corner handle takes priority.
			if (CropHandlePoints.cropperUpperLeftW.Contains(mouseLocation))
			{
				return MouseOverlayLocationStatus.UpperLeftHandle;
			}
			else if (CropHandlePoints.cropperUpperRightW.Contains(mouseLocation))
			{
				return MouseOverlayLocationStatus.UpperRightHandle;
			}
			else if (CropHandlePoints.cropperLowerRightW.Contains(mouseLocation))
			{
				return MouseOverlayLocationStatus.LowerRightHandle;
			}
			else if (CropHandlePoints.cropperLowerLeftW.Contains(mouseLocation))
			{
				return MouseOverlayLocationStatus.LowerLeftHandle;
			}
			else if (CropHandlePoints.cropperTopCenterW.Contains(mouseLocation))
			{
				return MouseOverlayLocationStatus.TopCenterHandle;
			}
			else if (CropHandlePoints.cropperRightCenterW.Contains(mouseLocation))
			{
				return MouseOverlayLocationStatus.RightCenterHandle;
			}
			else if (CropHandlePoints.cropperBottomCenterW.Contains(mouseLocation))
			{
				return MouseOverlayLocationStatus.BottomCenterHandle;
			}
			else if (CropHandlePoints.cropperLeftCenterW.Contains(mouseLocation))
			{
				return MouseOverlayLocationStatus.LeftCenterHandle;
			}
			return MouseOverlayLocationStatus.None;
		}

        /// <summary>
        /// 切り抜きオーバーレイの各制御座標を求めるメソッド
        /// </summary>
		protected virtual PointF[] CalcCropSectionPoints()
		{
			// Returns eight points in panel pixels, clockwise from the upper-left corner, with
			// corners at even indices and edge midpoints at odd ones. Example: X 100, Y 80, 800 by
			// 640 at factor 0.5 puts point 0 at (50, 40) and point 4 at (450, 360).
			var squareSourceX = this.baseOverlay.SourceX;
			var squareSourceY = this.baseOverlay.SourceY;
			var squareWidth = this.baseOverlay.SourceWidth;
			var squareHeight = this.baseOverlay.SourceHeight;
			PointF[] result =
			{
				new PointF(squareSourceX * imageToDisplayScaleFactor, 
							squareSourceY * imageToDisplayScaleFactor),
				new PointF((squareSourceX + squareWidth / 2) * imageToDisplayScaleFactor, 
							squareSourceY  * imageToDisplayScaleFactor),
				new PointF((squareWidth + squareSourceX) * imageToDisplayScaleFactor, 
							squareSourceY   * imageToDisplayScaleFactor),

				new PointF((squareWidth + squareSourceX) * imageToDisplayScaleFactor, 
							(squareSourceY + squareHeight / 2) * imageToDisplayScaleFactor),

				new PointF((squareWidth + squareSourceX) * imageToDisplayScaleFactor, 
							(squareSourceY + squareHeight) * imageToDisplayScaleFactor),
				new PointF((squareSourceX + squareWidth / 2) * imageToDisplayScaleFactor, 
							(squareSourceY + squareHeight) * imageToDisplayScaleFactor),
				new PointF(squareSourceX * imageToDisplayScaleFactor, 
							(squareSourceY + squareHeight) * imageToDisplayScaleFactor),
				new PointF(squareSourceX * imageToDisplayScaleFactor, 
							(squareSourceY + squareHeight / 2) * imageToDisplayScaleFactor)
			};
			return result;
		}

        /// <summary>
        /// 長方形のトリミング領域を描画するメソッド
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (this.baseOverlay != null)
			{
				// The image is drawn at the panel's upper-left corner at its scaled size, the same
				// origin the mask and handle coordinates use.
				e.Graphics.DrawImage(displayImage, new RectangleF(0, 0, displayImageWidth, displayImageHeight));

				DrawMarker(e.Graphics);
			}
		}

		/// <summary>
		/// 長方形のトリミング領域、その四隅に移動用のマーカーを描画するメソッド
		/// </summary>
		protected void DrawMarker(Graphics graph)
		{
			SetCropHandlePoints();

            try
            {
		        Graphics g = Graphics.FromImage(mask);

                g.Clear(Color.Transparent);

		        // XOR of the whole mask with the crop rectangle leaves only the area outside it.
		        // That area gets a half-transparent grey (alpha 128), while the crop area stays
		        // clear and shows the image unshaded.
		        Region region = new Region(new Rectangle(0, 0, mask.Width, mask.Height));
				region.Xor(new RectangleF(CropHandlePoints.UpperLeft.X, 
										  CropHandlePoints.UpperLeft.Y, 
										  CropHandlePoints.UpperRight.X - CropHandlePoints.UpperLeft.X,
                    							  CropHandlePoints.LowerLeft.Y - CropHandlePoints.UpperLeft.Y));
				using (Brush shade = new SolidBrush(Color.FromArgb(128, 128, 128, 128)))
					g.FillRegion (shade, region); // ピクセルの色 
				region.Dispose();

				// 半透明の四角形を描画
		        g.Dispose();
		        graph.DrawImage(mask, new Point(0, 0));

                // Each white square is filled before its black part, so the black part, facing
                // into the crop area, stays visible on top.
                graph.FillRectangle(Brushes.White, CropHandlePoints.cropperUpperLeftW);
                graph.FillRectangle(Brushes.Black, CropHandlePoints.cropperUpperLeftB);

                graph.FillRectangle(Brushes.White, CropHandlePoints.cropperUpperRightW);
                graph.FillRectangle(Brushes.Black, CropHandlePoints.cropperUpperRightB);

                graph.FillRectangle(Brushes.White, CropHandlePoints.cropperLowerLeftW);
                graph.FillRectangle(Brushes.Black, CropHandlePoints.cropperLowerLeftB);

                graph.FillRectangle(Brushes.White, CropHandlePoints.cropperLowerRightW);
                graph.FillRectangle(Brushes.Black, CropHandlePoints.cropperLowerRightB);

                graph.FillRectangle(Brushes.White, CropHandlePoints.cropperTopCenterW);
                graph.FillRectangle(Brushes.Black, CropHandlePoints.cropperTopCenterB);

                graph.FillRectangle(Brushes.White, CropHandlePoints.cropperBottomCenterW);
                graph.FillRectangle(Brushes.Black, CropHandlePoints.cropperBottomCenterB);

                graph.FillRectangle(Brushes.White, CropHandlePoints.cropperLeftCenterW);
                graph.FillRectangle(Brushes.Black, CropHandlePoints.cropperLeftCenterB);

                graph.FillRectangle(Brushes.White, CropHandlePoints.cropperRightCenterW);
                graph.FillRectangle(Brushes.Black, CropHandlePoints.cropperRightCenterB);
            }
            catch (Exception ex)
            {
                // A drawing failure is logged with code -4022 and reported in a message box, and
                // it does not leave the paint handler.
                Common.LogError(-4022, ex);
                MessageBox.Show(Properties.Resources.ErrFailedDraw + "(-4022)");
            }
		}
	}
}
