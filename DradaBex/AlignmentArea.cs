/*
 * Shows a background image, a stack of overlays and a paintable mask in a world space of 200 units
 * per inch, framed by rulers and scrollbars. The mouse handlers turn screen points into world
 * points and run a small drag state machine. OnMouseDown starts a move, resize, rotate, mask
 * stroke or pan, OnMouseMove either applies that drag or, when idle, works out the hovered handle
 * and cursor, and OnMouseUp ends it. Keyboard shortcuts cut, copy, paste, delete and nudge the
 * selected overlay, recording undo actions when an UndoManager is set. Screen painting caches the
 * overlays below and above the selected one in two bitmaps that are rebuilt only after
 * DrawRenderReset. Print and preview output is drawn at scale 1 through separate paths.
 */
using SelvaLix.Code;
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using SelvaLix.Types.Rendering;
using ASDetectionFeatures.DetectionFeatures.GTSeries;
using LorreRel;
using ASUndoManagement.Types;
using ASUndoManagement.Types.UndoActions;
using Lyquidity.UtilityLibrary.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DradaBex
{
	/// <summary>
	/// Panel that contains the 2 ruler classes allowing user generated actions over images or overlays.
	/// </summary>
	[Serializable]
	public class AlignmentArea : Panel, IAlignmentArea
	{
		/// <summary>
		/// Supplies the default clipping and editable page areas that the constructor applies.
		/// </summary>
		private GT300AlignmentFeatureSet alignmentFeatures;
		#region Variables

		#region Rendering

		/// <summary>
		/// Shared scaling state passed to every overlay's Draw and hit test. Zoom,
		/// DrawingAreaToImageScaleFactor and the global X/Y factors are written here before
		/// overlays read them.
		/// </summary>
		public RenderScalingInfo scalingInfo;

		/// <summary>
		/// Cached image of the background plus every overlay before the selected one. It is a 1x1
		/// placeholder until the first paint and is rebuilt whenever predrawRender is false.
		/// </summary>
		private Bitmap bottomRender = new Bitmap(1, 1);

		/// <summary>
		/// Cached image of every overlay drawn after the selected one, rebuilt together with
		/// bottomRender.
		/// </summary>
		private Bitmap topRender = new Bitmap(1, 1);

		/// <summary>
		/// Backing field for EditablePageArea; mouse and mask code read it directly as the page
		/// origin in world units.
		/// </summary>
		private RectangleF editablePageArea;

		/// <summary>
		/// Screen pixels taken by the rulers (vertical ruler width, horizontal ruler height). They
		/// are subtracted when mapping the mouse to world space and added to the paint transform.
		/// </summary>
		private PointF drawingAreaOffset;

		/// <summary>
		/// Its Value is the world X at the centre of the view; OnPaint turns it into Pan, and the
		/// Pan drag writes back into it.
		/// </summary>
		private HScrollBar hScrollBar;

		/// <summary>
		/// Vertical counterpart of hScrollBar; its Value becomes Tilt in OnPaint.
		/// </summary>
		private VScrollBar vScrollBar;

		private RulerControl horzRuler;

		private RulerControl vertRuler;

		/// <summary>
		/// World X shown at the left edge of the drawing area, recomputed from the scrollbar on
		/// every paint.
		/// </summary>
		private float pan;

		/// <summary>
		/// World Y shown at the top edge of the drawing area, recomputed from the scrollbar on
		/// every paint.
		/// </summary>
		private float tilt;

		/// <summary>
		/// View magnification, 1 at construction; the Zoom setter also derives the arrow-key step
		/// from it.
		/// </summary>
		private float zoom;

		#endregion Rendering

		#region Graphical Interaction

		/// <summary>
		/// Last overlay OnMouseMove found under the cursor; an Inner click in OnMouseDown selects
		/// it.
		/// </summary>
		private Overlay overlayMouseIsOver;
		/// <summary>
		/// Reused by each drag mode. For Move it holds the offset from the overlay centre to the
		/// grab point; for Mask and Pan it holds a point relative to the editable page origin.
		/// </summary>
		private PointF dragDropMouseOverlayDistance;
		/// <summary>
		/// Recomputed at the start of every mouse move and mouse down before any hit test uses it.
		/// </summary>
		private PointF mouseLocationWorld;
		private PointF newMouseLocation = new PointF(0, 0);

		#endregion Graphical Interaction

		#region Undo/Redos

		/// <summary>
		/// Optional; undo actions are only recorded when it is set.
		/// </summary>
		private UndoManager undoManager;

		#endregion Undo/Redos

		#region Scaling

		/// <summary>
		/// Bounding box of the overlays on the page, filled by SetImageArea and used as the origin
		/// by DrawRenderToPrint.
		/// </summary>
		private RectangleF totalImageArea = new RectangleF();
		/// <summary>
		/// Arrow-key step in world units, chosen by the Zoom setter.
		/// </summary>
		private int position_increment;
		/// <summary>
		/// True while the cached bitmaps match the current scene; DrawRenderReset sets it false so
		/// the next paint rebuilds them.
		/// </summary>
		private bool predrawRender;

		#endregion Scaling

		#region Clipboard

		/// <summary>
		/// Clipboard
		/// </summary>
		public Overlay clipboardOverlay;

		/// <summary>
		/// Number of pastes for graphical clarity
		/// </summary>
		private int pasteCount = 0;

		#endregion Clipboard

		#endregion Variables

		#region Accessors/Mutators

		#region General Control

		/// <summary>
		/// Platen size selected
		/// </summary>
		public PlatenSize Platen { get; set; }

		/// <summary>
		/// UnitType Selected
		/// </summary>
		public UnitType CurrentUnitType { private get; set; }
		#endregion General Control

		#region Calibration Info

		/// <summary>
		/// Camera zoom level and height needed for rendering
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CalibrationInfo CalInfo { get; set; }

		#endregion Calibration Info

		#region Overlays

		/// <summary>
		/// When an overlay becomes selected
		/// </summary>
		[Category("Action")]
		public event OverlaySelectedEventHandler OverlaySelected;

		/// <summary>
		/// Drawn under every overlay in the Bottom layer. When it is null a white page is drawn
		/// instead and OnKeyDown only passes undo/redo through.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IOverlay Background { get; set; }

		/// <summary>
		/// Mask painted by the Mask tool. It is drawn after the top layer on screen and after all
		/// overlays in print and preview.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IMaskOverlay MaskOverlay { get; set; }

		/// <summary>
		/// Stores the images that we currently have loaded to be displayed. The order of the array determines the draw order.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<IOverlay> Overlays { get; set; }

		#endregion Overlays

		#region Colors

		/// <summary>
		/// Fill for the whole control before any layer is drawn.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color SelectedClearColor { get; set; }

		/// <summary>
		/// Fill used by DrawRenderToPrint before overlays are drawn.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color SelectedPrintClearColor { get; set; }

		#endregion Colors

		/// <summary>
		/// Returns 0 while the list is null; OnPaint uses it to decide whether the rulers are
		/// shown.
		/// </summary>
		public int OverlaysCount
		{
			get
			{
				if (Overlays == null)
				{
					return 0;
				}
				return Overlays.Count;
			}
		}

		/// <summary>
		/// Returns the selected Overlay
		/// </summary>
		public Overlay SelectedOverlay { get; set; }

		/// <summary>
		/// Returns the selected Overlay
		/// </summary>
		public IOverlay GetSelectedOverlay()
		{
			return this.SelectedOverlay;
		}

		#region Scaling Factors
		/// <summary>
		/// The scale factor between the source image and what is being drawn on the screen
		/// </summary>
		public float imageToDrawingAreaScaleFactor { get; set; }

		/// <summary>
		/// The scale factor between the source image and what is being drawn on the screen
		/// </summary>
		public float drawingAreaToImageScaleFactor { get; set; }

		/// <summary>
		/// The scale factor between the source image and what is being printed on the screen
		/// </summary>
		public float imageToPrintScaleFactor { get; set; }

		#endregion Scaling Factors

		#region Clipping

		/// <summary>
		/// Physical Area that the machine can paint on
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RectangleF ClippingArea { get; set; }

		/// <summary>
		/// Page size that will be visible and allowed to edit on the screen
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RectangleF EditablePageArea
		{
			get { return editablePageArea; }
			set
			{
				editablePageArea = value;
				// Every page change recomputes the ruler DPI and the screen/world factors right
				// away.
				SetGlobalScalingConstants();
			}
		}

		/// <summary>
		/// Physical Area that will be printed on
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RectangleF PrintablePageArea { get; set; }

		/// <summary>
		/// Determines if the software will draw the ClippingArea/PrintablePageArea borders
		/// </summary>
		public bool UseClipping { get; set; }

		#endregion Clipping

		#region Rendering

		/// <summary>
		/// Left side of drawing area
		/// </summary>
		public float Pan
		{
			// Stores the left edge and moves the horizontal ruler origin to match. The last
			// assignment in the switch is the one that stays: pan divided by 200, minus one inch,
			// in the current unit. For example, pan 600 gives 2 inches, 5.08 cm or 50.8 mm.
			set
			{
				pan = value;

				horzRuler.StartValue = Common.ConvertRulerUnitFromPixels(vertRuler.ScaleMode, pan);
				// World units to inches at 200 per inch, shifted back by one inch.
				double temppan = (pan / 200f) - 1d;

				switch (CurrentUnitType)
				{
					case UnitType.Centimeter:
						horzRuler.StartValue = temppan * 2.54f;
						break;
					case UnitType.Millimeter:
						horzRuler.StartValue = temppan * 25.4f;
						break;
					default:
						horzRuler.StartValue = temppan;
						break;
				}
			}
			get { return pan; }
		}

		/// <summary>
		/// Top of drawing area
		/// </summary>
		public float Tilt
		{
			// Same as Pan but without the one-inch shift. For example, tilt 400 gives a ruler
			// start of 2 inches, 5.08 cm or 50.8 mm.
			set
			{
				tilt = value;

				vertRuler.StartValue = Common.ConvertRulerUnitFromPixels(vertRuler.ScaleMode, tilt);
				switch (CurrentUnitType)
				{
					case UnitType.Centimeter:
						vertRuler.StartValue = (tilt / 200f) * 2.54f;
						break;

					case UnitType.Millimeter:
						vertRuler.StartValue = (tilt / 200f) * 25.4f;
						break;

					default:
						vertRuler.StartValue = (tilt / 200f);
						break;
				}
			}
			get { return tilt; }
		}

		/// <summary>
		/// The zoom factor of the picturebox
		/// </summary>
		public float Zoom
		{
			// Stores the zoom, picks the arrow-key step and pushes the factor to scalingInfo and
			// both rulers. Higher zoom gives a finer step: zoom 3 gives 10, zoom 2 gives 25, and
			// zoom 1 or exactly 1.25 gives 50. OnKeyDown divides the step by 10 unless Shift is
			// held.
			set
			{
				zoom = value;

				if (zoom > 2.5f)
				{
					position_increment = 10;
				}
				else if (zoom > 1.25f)
				{
					position_increment = 25;
				}
				else
				{
					position_increment = 50;
				}

				scalingInfo.Zoom = zoom;
				horzRuler.ZoomFactor = zoom;
				vertRuler.ZoomFactor = zoom;
			}
			get { return zoom; }
		}

		/// <summary>
		/// Offset for the x value
		/// </summary>
		public float ScreenOffsetX { get; set; }

		/// <summary>
		/// Offset for the y value
		/// </summary>
		public float ScreenOffsetY { get; set; }

		/// <summary>
		/// Current location of the overlay that the mouse is over
		/// </summary>
		public MouseOverlayLocationStatus CurrentMouseLocationStatus { get; private set; }

		/// <summary>
		/// Current drag and drop state of mouse
		/// </summary>
		public DragAndDropState CurrentDragAndDropState { get; private set; }

		/// <summary>
		/// Point on the screen where the mouse currently is in world space
		/// </summary>
		public PointF MouseLocationWorld
		{
			get { return mouseLocationWorld; }
		}

		#endregion Rendering

		#region Undo/Redo

		/// <summary>
		/// Undo management
		/// </summary>
		public UndoManager UndoManager
		{
			get
			{
				return undoManager;
			}
			set
			{
				undoManager = value;
			}
		}

		#endregion Undo/Redo

		#region Scaling Factors

		public RectangleF TotalImageArea
		{
			get { return totalImageArea; }
			set { totalImageArea = value; }
		}

		/// <summary>
		/// Property to get the scaling of the drawing area and the image area
		/// </summary>
		public float DrawingAreaToImageScaleFactor
		{
			// Read from scalingInfo, which SetGlobalScalingConstants keeps equal to the
			// drawingAreaToImageScaleFactor property.
			get { return scalingInfo.DrawingAreaToImageScaleFactor; }
		}

		#endregion Scaling Factors

		#region Masking

		/// <summary>
		/// Brush settings for the Mask tool. Weight times 200 gives the brush size in world units;
		/// shape picks ellipse or rectangle; a Transparent color erases.
		/// </summary>
		public Mask Mask { get; set; }

		#endregion Masking

		#region Mouse/Tools

		/// <summary>
		/// Selects Mask, Pan or pointer behaviour in the mouse handlers; paste is ignored while Pan
		/// or Mask is active.
		/// </summary>
		public EditTools selectedTool { get; set; }

		public int PositionIncrement
		{
			get { return position_increment; }
		}

		/// <summary>
		/// Returns a vertical shift for the given platen, which every caller multiplies by 200 to
		/// get world units. X is always 0, and _8x10 or any size not listed gives 0. For example,
		/// _11x14 gives 0.55118, about 110 world units.
		/// </summary>
		public PointF PlatenCenterOffset(PlatenSize size)
		{
			float y;
			switch (size)
			{
				case PlatenSize._18x22:
					y = 3.05118f;
					break;

				case PlatenSize._14x18:
					y = 2.05118f;
					break;

				case PlatenSize._14x16:
					y = 2.05118f;
					break;

				case PlatenSize._14x16_5:
					y = 2.05118f;
					break;

				case PlatenSize._11x14:
					y = 0.55118f;
					break;

				case PlatenSize._9x12:
					y = 0.20784998f;
					break;

				case PlatenSize._8x10:
					y = 0;
					break;

				default:
					y = 0;
					break;
			}

			return new PointF(0, y);
		}

		#endregion Mouse/Tools

		#endregion Accessors/Mutators

		#region EventHandlers

		#region OverlayClicked
		/// <summary>
		/// When an overlay is clicked on
		/// </summary>
		[Category("Action")]
		public event MouseEventHandler OverlayClicked;

		/// <summary>
		/// Fires the OverlaySelected event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnOverlaySelected(object sender, OverlaySelectedEventArgs e)
		{
			if (OverlaySelected != null)
			{
				OverlaySelected(sender, e);
			}
		}
		#endregion OverlayClicked

		#region OverlayUnselected

		[Category("Action")]
		public event OverlayUnselectedEventHandler OverlayUnselected;

		protected void OnOverlayUnselected(object sender, EventArgs e)
		{
			if (OverlayUnselected != null)
			{
				OverlayUnselected(sender, e);
			}
		}

		#endregion OverlayUnselected

		#region OverlayClicked

		/// <summary>
		/// Fires the OverlayClicked event with the selected overlay as sender.
		/// </summary>
		/// <param name="e"></param>
		protected void OnOverlayClicked(MouseEventArgs e)
		{
			if (OverlayClicked != null)
			{
				// The sender is the current selection, which is null when the click landed on an
				// overlay that is not selected.
				OverlayClicked(SelectedOverlay, e);
			}
		}
		#endregion OverlayClicked

		#region Shortcut key

		/// <summary>
		/// When a keyboard shortcut is pressed
		/// </summary>
		[Category("Key")]
		public event ShortcutKeyDownEventHandler ShortcutKeyDown;

		protected void OnShortcutKeyDown(KeyEventArgs e)
		{
			if (ShortcutKeyDown != null)
			{
				ShortcutKeyDown(this, e);
			}
		}

		#endregion Shortcut key

		#region Mouse Action

		/// <summary>
		/// Process mouse hovering over the drawing area
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// The whole handler is wrapped so that any failure is logged and that move is dropped
			// rather than thrown out of the event.
			try
			{
				// Get the scaling factor since the drawing area of the image will need to conform to any zoom factors
				float scaleFactor = 1 / zoom * drawingAreaToImageScaleFactor;
				float scaleFactorY = 1 / zoom * drawingAreaToImageScaleFactor;

				PointF mouseLocationLocal = new PointF(e.X, e.Y);

				// Get the location of the mouse in the overlay area by tracking from 0,0
				mouseLocationWorld.X = ((mouseLocationLocal.X - drawingAreaOffset.X) * scaleFactor) + Pan - ScreenOffsetX;
				mouseLocationWorld.Y = ((mouseLocationLocal.Y - drawingAreaOffset.Y) * scaleFactorY) + Tilt - ScreenOffsetY;

				// Removes the platen shift that DrawRenderSub adds to overlays, so hit tests use
				// overlay coordinates. For example, zoom 1, factor 2, mouse X 120, ruler offset
				// 20, Pan 100 and ScreenOffsetX 0 give world X (120-20)*2+100 = 300, before the
				// platen shift is taken off.
				mouseLocationWorld.X -= (PlatenCenterOffset(Platen).X * 200f);
				mouseLocationWorld.Y -= (PlatenCenterOffset(Platen).Y * 200f);

				// A drag ends as soon as a move arrives without the left button held, even if no
				// MouseUp was received.
				if (e.Button != MouseButtons.Left)
				{
					CurrentDragAndDropState = DragAndDropState.None;
				}

				// Idle: work out what is under the cursor and set the cursor. Otherwise apply the
				// active drag.
				if (CurrentDragAndDropState == DragAndDropState.None)
				{
					bool overlayHit = false;

					#region Visibility
					
					// Runs only when something is selected. A status is collected for every
					// overlay so the reverse scan below can index Overlays with the same position.
					if (SelectedOverlay != null)
					{
						List<MouseOverlayLocationStatus> mouseStatuses = new List<MouseOverlayLocationStatus>();
						foreach (Overlay drawOverlay in Overlays)
						{
							mouseStatuses.Add(drawOverlay.GetMouseLocationStatus(mouseLocationWorld, scalingInfo));
						}

						//Backwards Visibility
						// Walks from the end because later overlays are drawn on top; the topmost
						// hit wins.
						for (int i = mouseStatuses.Count - 1; i >= 0; i--)
						{
							if (mouseStatuses[i] != MouseOverlayLocationStatus.NA)
							{
								CurrentMouseLocationStatus = mouseStatuses[i];
								overlayMouseIsOver = (Overlay)Overlays[i];
								overlayHit = true;
								break;
							}
						}
						
					}
					// Fallback scan in draw order. CurrentMouseLocationStatus ends with the last
					// overlay's status, which may be NA, while overlayMouseIsOver keeps the last
					// overlay that reported anything. If any overlay reported Inner, Inner wins so
					// that a click selects it.
					if (overlayHit == false)
					{
						bool isInside = false;
						foreach (Overlay drawOverlay in Overlays)
						{
							CurrentMouseLocationStatus = drawOverlay.GetMouseLocationStatus(mouseLocationWorld, scalingInfo);

							if (CurrentMouseLocationStatus == MouseOverlayLocationStatus.Inner)
							{
								isInside = true;
							}

							if (CurrentMouseLocationStatus != MouseOverlayLocationStatus.NA)
							{
								overlayMouseIsOver = drawOverlay;
							}
						}
						if (isInside)
						{
							CurrentMouseLocationStatus = MouseOverlayLocationStatus.Inner;
						}
					}
					#endregion Visibility
					
					#region Cursor position

					int cursorOffset = 0;
					// The Mask tool builds a cursor that shows the brush at its on-screen size,
					// with a plus sign for an opaque color and a minus sign for Transparent.
					if (selectedTool == EditTools.Mask)
					{
						// Brush size in screen pixels: weight*200 world units, divided by the
						// world-per-pixel factor, times the display scale and zoom. For example,
						// weight 0.1, factor 2, display scale 1 and zoom 1 give 10 pixels, so the
						// 25-pixel minimum bitmap is used.
						int width = (int)(200f * Mask.weight / scalingInfo.DrawingAreaToImageScaleFactor * Common.GetContentsSizeScaleFactor(Handle) * zoom);
						int height = (int)(200f * Mask.weight / scalingInfo.DrawingAreaToImageScaleFactor * Common.GetContentsSizeScaleFactor(Handle) * zoom);

						Bitmap cursorImage;
						// The bitmap is at least 25x25 so the sign icon fits; the shape itself
						// keeps its real size, centred.
						if (width < 25 || height < 25)
						{
							cursorImage = new Bitmap(25, 25);
						}
						else
						{
							cursorImage = new Bitmap(width, height);
						}

						PointF center = new PointF(cursorImage.Width / 2f, cursorImage.Height / 2f);

						Graphics g = Graphics.FromImage(cursorImage);

						Brush colorFill = new SolidBrush(Mask.color);
						Pen borderPen = new Pen(Color.Black, 1);

						switch (Mask.shape)
						{
							case MaskShape.Ellipse:
								g.FillEllipse(colorFill, new RectangleF(center.X - width / 2f, center.Y - height / 2f, width - 1, height - 1));
								
								// A Transparent fill draws nothing visible, so an outline shows
								// the brush extent.
								if (Mask.color == Color.Transparent)
								{
									g.DrawEllipse(borderPen, new RectangleF(center.X - width / 2f, center.Y - height / 2f, width - 1, height - 1));
								}
								break;

							case MaskShape.Rectangle:
								g.FillRectangle(colorFill, new RectangleF(center.X - width / 2f, center.Y - height / 2f, width, height));

								if (Mask.color == Color.Transparent)
								{
									g.DrawRectangle(borderPen, new Rectangle((int)(center.X - width / 2f), (int)(center.Y - height / 2f), width - 1, height - 1));
								}
								break;

							default:
								break;
						}
						Bitmap signIcon;

						if (Mask.color != Color.Transparent)
						{
							signIcon = Properties.Resources.icon_plus;
						}
						else
						{
							signIcon = Properties.Resources.icon_minus;
						}

						// At 96 DPI, DrawImage at a point draws the icon at its pixel size instead
						// of scaling it by resolution.
						signIcon.SetResolution(96, 96);

						g.DrawImage(signIcon, new Point((int)(center.X - signIcon.Width / 2f), (int)(center.Y - signIcon.Width / 2f)));

						Cursor origCursor = this.Cursor;
						// GetHicon makes an unmanaged icon from the bitmap; the previous cursor is
						// kept in origCursor so its handle can be released below.
						this.Cursor = new Cursor(cursorImage.GetHicon());

						g.Dispose();
						// The icon is a copy, so the pieces it was drawn from are freed.
						colorFill.Dispose();
						borderPen.Dispose();
						signIcon.Dispose();
						cursorImage.Dispose();

						// Once a new cursor is in place, the old cursor's icon handle is destroyed
						// through CursorCreator; otherwise the old cursor is put back.
						if (this.Cursor != null)
						{
							CursorCreator.DestroyIcon(origCursor.Handle);
						}
						else
						{
							this.Cursor = origCursor;
						}
					}
					else if (selectedTool == EditTools.Pan)
					{
						// The open-hand cursor shows that a left drag will pan.
						this.Cursor = new Cursor(Properties.Resources.cur_hand.Handle);
					}
					else
					{
						// Edge handles get odd codes (VTop 1, VRight 3, VLeft 5, VBottom 7) and
						// corners get even codes (TopRight 2, BottomLeft 4, BottomRight 6, TopLeft
						// 8). Body, inner and rotate areas set their cursor directly.
						switch (CurrentMouseLocationStatus)
						{
							case MouseOverlayLocationStatus.VTop:
								cursorOffset = 1;
								break;

							case MouseOverlayLocationStatus.VRight:
								cursorOffset = 3;
								break;

							case MouseOverlayLocationStatus.VLeft:
								cursorOffset = 5;
								break;

							case MouseOverlayLocationStatus.VBottom:
								cursorOffset = 7;
								break;

							case MouseOverlayLocationStatus.TopLeft:
								cursorOffset = 8;
								break;

							case MouseOverlayLocationStatus.TopRight:
								cursorOffset = 2;
								break;

							case MouseOverlayLocationStatus.BottomLeft:
								cursorOffset = 4;
								break;

							case MouseOverlayLocationStatus.BottomRight:
								cursorOffset = 6;
								break;

							case MouseOverlayLocationStatus.Inside:
								Cursor = Cursors.SizeAll;
								break;

							case MouseOverlayLocationStatus.Inner:
								Cursor = Cursors.Hand;
								break;

							case MouseOverlayLocationStatus.Rotate:
								Cursor = Cursors.Cross;
								break;

							default:
								// Off every overlay, the hover target is cleared so a following
								// Inner-less click does not act on a stale overlay.
								overlayMouseIsOver = null;
								Cursor = Cursors.Default;
								break;
						}

						// Only edge and corner handles of the selected overlay turn with it. The
						// angle is split into 45-degree sectors centred on 0, and each sector adds
						// one step. For example, VRight (3) on an overlay at 100 degrees adds 2,
						// giving 5, a SizeNS cursor.
						if (CurrentMouseLocationStatus != MouseOverlayLocationStatus.Inside &&
						CurrentMouseLocationStatus != MouseOverlayLocationStatus.Inner &&
						CurrentMouseLocationStatus != MouseOverlayLocationStatus.NA &&
						CurrentMouseLocationStatus != MouseOverlayLocationStatus.Rotate &&
						SelectedOverlay != null && SelectedOverlay.Selected)
						{
							if (SelectedOverlay.Angle >= -22.5 && SelectedOverlay.Angle < 22.5) { }
							else if (SelectedOverlay.Angle >= 22.5 && SelectedOverlay.Angle < 67.5) { cursorOffset += 1; }
							else if (SelectedOverlay.Angle >= 67.5 && SelectedOverlay.Angle < 112.5) { cursorOffset += 2; }
							else if (SelectedOverlay.Angle >= 112.5 && SelectedOverlay.Angle < 157.5) { cursorOffset += 3; }
							else if ((SelectedOverlay.Angle >= 157.5 && SelectedOverlay.Angle <= 180) || (SelectedOverlay.Angle >= -180 && SelectedOverlay.Angle < -157.5)) { cursorOffset += 4; }
							else if (SelectedOverlay.Angle >= -157.5 && SelectedOverlay.Angle < -112.5) { cursorOffset += 5; }
							else if (SelectedOverlay.Angle >= -112.5 && SelectedOverlay.Angle < -67.5) { cursorOffset += 6; }
							else if (SelectedOverlay.Angle >= -67.5 && SelectedOverlay.Angle < -22.5) { cursorOffset += 7; }

							// The largest sum is 8+7 = 15, so one subtraction brings every code
							// back into 1..8.
							if (cursorOffset > 8)
							{
								cursorOffset -= 8;
							}

							switch (cursorOffset)
							{
								case 1:
									Cursor = Cursors.SizeNS;
									break;
								case 2:
									Cursor = Cursors.SizeNESW;
									break;
								case 3:
									Cursor = Cursors.SizeWE;
									break;
								case 4:
									Cursor = Cursors.SizeNWSE;
									break;
								case 5:
									Cursor = Cursors.SizeNS;
									break;
								case 6:
									Cursor = Cursors.SizeNESW;
									break;

								case 7:
									Cursor = Cursors.SizeWE;
									break;

								case 8:
									Cursor = Cursors.SizeNWSE;
									break;
							}
						}
					}
#endregion Cursor position

					// Raises the public MouseMove event after hover status and cursor are up to
					// date.
					base.OnMouseMove(e);
				}
				
				else
				{
					#region Resize of object on mouse click

					SizeF originalDimensions;
					switch (CurrentDragAndDropState)
					{
						// Applies the grab offset from OnMouseDown so the overlay moves with the
						// hand instead of snapping its centre to the cursor.
						case DragAndDropState.Move:
							if (SelectedOverlay != null)
							{
								SelectedOverlay.CenterPoint = new PointF(MouseLocationWorld.X - dragDropMouseOverlayDistance.X, MouseLocationWorld.Y - dragDropMouseOverlayDistance.Y);
							}
							break;

						// The angle comes from Common.GetAngleDegrees between the mouse and the
						// centre, plus 90, and is reduced by 180 when the mouse is left of the
						// centre.
						case DragAndDropState.Rotate:
							if (SelectedOverlay != null)
							{
								double angle = Common.GetAngleDegrees(mouseLocationWorld, SelectedOverlay.CenterPoint) + 90;

								if (mouseLocationWorld.X < SelectedOverlay.CenterPoint.X)
								{
									angle = -180 + angle;
								}

								SelectedOverlay.Angle = (float)angle;
							}
							break;

						// Works in the overlay's unrotated frame. The mouse offset from the centre
						// is rotated by the overlay angle, then measured against the opposite
						// corner or edge from the DeRotate helpers to give the new width and
						// height. Edge handles keep the other dimension at its old absolute size.
						case DragAndDropState.Resize:
							if (SelectedOverlay != null)
							{
								PointF rotatePointOfOverlay;
								PointF tempPoint = new PointF(mouseLocationWorld.X - SelectedOverlay.CenterPoint.X, mouseLocationWorld.Y - SelectedOverlay.CenterPoint.Y);
								rotatePointOfOverlay = Common.RotatePoint(tempPoint, SelectedOverlay.AngleRadians);

								originalDimensions = new SizeF(SelectedOverlay.ScalePixelsWidth, SelectedOverlay.ScalePixelsHeight);

								rotatePointOfOverlay.X = rotatePointOfOverlay.X + SelectedOverlay.CenterPoint.X;
								rotatePointOfOverlay.Y = rotatePointOfOverlay.Y + SelectedOverlay.CenterPoint.Y;

								SizeF newImageSize = new SizeF(0, 0);

								switch (CurrentMouseLocationStatus)
								{
									case MouseOverlayLocationStatus.TopLeft:
										newImageSize = new SizeF(SelectedOverlay.GetImageTopRightLocationDeRotate().X - rotatePointOfOverlay.X, SelectedOverlay.GetImageBottomLeftLocationDeRotate().Y - rotatePointOfOverlay.Y);
										break;

									case MouseOverlayLocationStatus.TopRight:
										newImageSize = new SizeF(rotatePointOfOverlay.X - SelectedOverlay.GetImageTopLeftLocationDeRotate().X, SelectedOverlay.GetImageBottomRightLocationDeRotate().Y - rotatePointOfOverlay.Y);
										break;

									case MouseOverlayLocationStatus.BottomLeft:
										newImageSize = new SizeF(rotatePointOfOverlay.X - SelectedOverlay.GetImageBottomLeftLocationDeRotate().X, rotatePointOfOverlay.Y - SelectedOverlay.GetImageTopRightLocationDeRotate().Y);
										break;

									case MouseOverlayLocationStatus.BottomRight:
										newImageSize = new SizeF(SelectedOverlay.GetImageBottomRightLocationDeRotate().X - rotatePointOfOverlay.X, rotatePointOfOverlay.Y - SelectedOverlay.GetImageTopLeftLocationDeRotate().Y);
										break;

									case MouseOverlayLocationStatus.VTop:
										newImageSize = new SizeF(Math.Abs(originalDimensions.Width), SelectedOverlay.GetImageBottomRightLocationDeRotate().Y - rotatePointOfOverlay.Y);
										break;

									case MouseOverlayLocationStatus.VRight:
										newImageSize = new SizeF(rotatePointOfOverlay.X - SelectedOverlay.GetImageTopLeftLocationDeRotate().X, Math.Abs(originalDimensions.Height));
										break;

									case MouseOverlayLocationStatus.VLeft:
										newImageSize = new SizeF(Math.Abs(originalDimensions.Width), rotatePointOfOverlay.Y - SelectedOverlay.GetImageTopLeftLocationDeRotate().Y);
										break;

									case MouseOverlayLocationStatus.VBottom:
										newImageSize = new SizeF(SelectedOverlay.GetImageBottomRightLocationDeRotate().X - rotatePointOfOverlay.X, Math.Abs(originalDimensions.Height));
										break;
								}


								// With the aspect ratio locked, only one dimension is written
								// here. Edge handles choose it by handle; corners choose height
								// for landscape images and width otherwise.
								if (!SelectedOverlay.LockAspectRatio)
								{
									SelectedOverlay.ScalePixelsWidth = newImageSize.Width;
									SelectedOverlay.ScalePixelsHeight = newImageSize.Height;
								}
								else
								{
									if (CurrentMouseLocationStatus == MouseOverlayLocationStatus.VRight || CurrentMouseLocationStatus == MouseOverlayLocationStatus.VBottom)
									{
										SelectedOverlay.ScalePixelsWidth = newImageSize.Width;
									}
									else if (CurrentMouseLocationStatus == MouseOverlayLocationStatus.VTop || CurrentMouseLocationStatus == MouseOverlayLocationStatus.VLeft)
									{
										SelectedOverlay.ScalePixelsHeight = newImageSize.Height;
									}
									else if (SelectedOverlay.OverlayImage.Width > SelectedOverlay.OverlayImage.Height)
									{
										SelectedOverlay.ScalePixelsHeight = newImageSize.Height;
									}
									else
									{
										SelectedOverlay.ScalePixelsWidth = newImageSize.Width;
									}
								}

								// Half the size change is how far the centre must move for the
								// side opposite the handle to stay put. For example, width 400
								// grown to 500 gives changex 50, and for VRight at angle 0 the
								// centre moves 50 to the right.
								float changex = (SelectedOverlay.ScalePixelsWidth - originalDimensions.Width) / 2;
								float changey = (SelectedOverlay.ScalePixelsHeight - originalDimensions.Height) / 2;
								PointF changePoint = new PointF(0, 0);
								PointF newCenter = new PointF(0, 0);

								// Each handle rotates the shift back into world space and adds or
								// subtracts it with the signs that move the centre away from the
								// fixed side.
								switch (CurrentMouseLocationStatus)
								{
									case MouseOverlayLocationStatus.TopLeft:
										changePoint = Common.RotatePoint(new PointF(changex, changey), -SelectedOverlay.AngleRadians);
										newCenter = new PointF(SelectedOverlay.CenterPoint.X - changePoint.X, SelectedOverlay.CenterPoint.Y - changePoint.Y);
										break;
									case MouseOverlayLocationStatus.TopRight:
										changePoint = Common.RotatePoint(new PointF(changex, changey), SelectedOverlay.AngleRadians);
										newCenter = new PointF(SelectedOverlay.CenterPoint.X + changePoint.X, SelectedOverlay.CenterPoint.Y - changePoint.Y);
										break;
									case MouseOverlayLocationStatus.BottomLeft:
										changePoint = Common.RotatePoint(new PointF(changex, changey), -SelectedOverlay.AngleRadians);
										newCenter = new PointF(SelectedOverlay.CenterPoint.X + changePoint.X, SelectedOverlay.CenterPoint.Y + changePoint.Y);
										break;
									case MouseOverlayLocationStatus.BottomRight:
										changePoint = Common.RotatePoint(new PointF(changex, changey), SelectedOverlay.AngleRadians);
										newCenter = new PointF(SelectedOverlay.CenterPoint.X - changePoint.X, SelectedOverlay.CenterPoint.Y + changePoint.Y);
										break;
									case MouseOverlayLocationStatus.VTop:
										changePoint = Common.RotatePoint(new PointF(0, changey), SelectedOverlay.AngleRadians);
										newCenter = new PointF(SelectedOverlay.CenterPoint.X + changePoint.X, SelectedOverlay.CenterPoint.Y - changePoint.Y);
										break;
									case MouseOverlayLocationStatus.VRight:
										changePoint = Common.RotatePoint(new PointF(changex, 0), -SelectedOverlay.AngleRadians);
										newCenter = new PointF(SelectedOverlay.CenterPoint.X + changePoint.X, SelectedOverlay.CenterPoint.Y + changePoint.Y);
										break;
									case MouseOverlayLocationStatus.VLeft:
										changePoint = Common.RotatePoint(new PointF(0, changey), SelectedOverlay.AngleRadians);
										newCenter = new PointF(SelectedOverlay.CenterPoint.X - changePoint.X, SelectedOverlay.CenterPoint.Y + changePoint.Y);
										break;
									case MouseOverlayLocationStatus.VBottom:
										changePoint = Common.RotatePoint(new PointF(changex, 0), -SelectedOverlay.AngleRadians);
										newCenter = new PointF(SelectedOverlay.CenterPoint.X - changePoint.X, SelectedOverlay.CenterPoint.Y - changePoint.Y);
										break;
								}

								SelectedOverlay.CenterPoint = newCenter;
							}
							break;

						case DragAndDropState.Mask:
							// The mask bitmap is created on demand at the overlay's scaled size
							// when there is none or its source is still 1 pixel wide or high.
							if (MaskOverlay.OverlayImage == null || MaskOverlay.SourceWidth == 1 || MaskOverlay.SourceHeight == 1)
							{
								MaskOverlay.OverlayImage = new Bitmap((int)MaskOverlay.ScalePixelsWidth, (int)MaskOverlay.ScalePixelsHeight);
							}
							// Brush size in world units; for example, weight 0.05 gives 10.
							int width = (int)(Mask.weight * 200);
							int height = (int)(Mask.weight * 200);
							Color tempColor = Mask.color;
							// Strokes use page coordinates relative to editablePageArea's origin,
							// matching the mask bitmap's pixel space.
							PointF newLocation = new PointF(mouseLocationWorld.X - editablePageArea.X, mouseLocationWorld.Y - editablePageArea.Y);

							using (Graphics g = Graphics.FromImage(MaskOverlay.OverlayImage))
							using (Pen tempPen = new Pen(tempColor, width))
							{
								// SourceCopy writes the brush color including alpha, so a
								// Transparent brush clears pixels instead of blending over them.
								g.CompositingMode = CompositingMode.SourceCopy;
								// A pen as wide as the brush joins the previous point to the
								// current one, so fast moves leave no gaps; the stamp below rounds
								// or squares the end.
								g.DrawLine(tempPen, dragDropMouseOverlayDistance, newLocation);

								if (Mask.shape == MaskShape.Ellipse)
								{
									g.FillEllipse(new SolidBrush(tempColor), newLocation.X - width / 2, newLocation.Y - height / 2, width, height);
								}
								else if (Mask.shape == MaskShape.Rectangle)
								{
									g.FillRectangle(new SolidBrush(tempColor), newLocation.X - width / 2, newLocation.Y - height / 2, width, height);
								}
							}
							// The segment and end point are recorded in MLayer, and the current
							// point becomes the start of the next segment.
							MLayer.Lines.Add(new PointF[] { dragDropMouseOverlayDistance, newLocation });
							MLayer.Points.Add(newLocation);
							dragDropMouseOverlayDistance = newLocation;
							break;

						// Pans by how far the grab point drifted in page coordinates. Each
						// scrollbar is clamped to Minimum and to Maximum - LargeChange + 1, the
						// highest value a user can scroll to.
						case DragAndDropState.Pan:
							this.Cursor = new Cursor(Properties.Resources.cur_hand_clicked.Handle);

							PointF centerPoint = new PointF(mouseLocationWorld.X - editablePageArea.X, mouseLocationWorld.Y - editablePageArea.Y);

							float diffX = dragDropMouseOverlayDistance.X - centerPoint.X;
							float diffY = dragDropMouseOverlayDistance.Y - centerPoint.Y;

							// For example, a grab at X 300 with the mouse now at 280 gives diffX
							// 20, so hScrollBar advances 20 and the page follows the hand to the
							// left.
							float newValue = hScrollBar.Value + (int)diffX;

							if (newValue >= ((hScrollBar.Maximum - hScrollBar.LargeChange + 1)))
							{
								newValue = hScrollBar.Maximum - hScrollBar.LargeChange + 1;
							}
							else if (newValue <= hScrollBar.Minimum)
							{
								newValue = hScrollBar.Minimum;
							}
							hScrollBar.Value = (int)newValue;

							newValue = vScrollBar.Value + (int)diffY;

							if (newValue >= ((vScrollBar.Maximum - vScrollBar.LargeChange + 1)))
							{
								newValue = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
							}
							else if (newValue <= vScrollBar.Minimum)
							{
								newValue = vScrollBar.Minimum;
							}
							vScrollBar.Value = (int)newValue;

							// Adding the difference back restores the original grab point, so the
							// anchor stays fixed in page coordinates while the view scrolls under
							// it.
							centerPoint.X = centerPoint.X + diffX;
							centerPoint.Y = centerPoint.Y + diffY;

							dragDropMouseOverlayDistance = centerPoint;
							break;
					}

					base.OnMouseMove(e);
					#endregion Resize of object on mouse click
				}

				// Refresh repaints at once, so hover cursors and drags show on every move.
				Refresh();
			}
			catch (Exception ex)
			{
				Common.LogError(-4028, ex);
			}
		}

		/// <summary>
		/// When the mouse clicks, wether it something or not
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Computes the world point the same way as OnMouseMove, so a click without a previous
			// move still hits the right place.
			base.OnMouseDown(e);

			// Get the scaling factor since the drawing area of the image will need to conform to any zoom factors
			float scaleFactor = 1 / zoom * drawingAreaToImageScaleFactor;
			float scaleFactorY = 1 / zoom * drawingAreaToImageScaleFactor;

			PointF mouseLocationLocal = new PointF(e.X, e.Y);

			// Get the location of the mouse in the overlay area by tracking from 0,0
			mouseLocationWorld.X = ((mouseLocationLocal.X - drawingAreaOffset.X) * scaleFactor) + Pan - ScreenOffsetX;
			mouseLocationWorld.Y = ((mouseLocationLocal.Y - drawingAreaOffset.Y) * scaleFactorY) + Tilt - ScreenOffsetY;

			mouseLocationWorld.X -= (PlatenCenterOffset(Platen).X * 200f);
			mouseLocationWorld.Y -= (PlatenCenterOffset(Platen).Y * 200f);

			if (e.Button == MouseButtons.Left)
			{
				#region Left click
				// Starts a stroke: the start point in page coordinates, the mask overlay's
				// after-view counter cleared, and a new MaskLayer with the brush size, shape and
				// color. OnMouseMove then extends it.
				if (selectedTool == EditTools.Mask)
				{
					dragDropMouseOverlayDistance = new PointF(mouseLocationWorld.X - editablePageArea.X, mouseLocationWorld.Y - editablePageArea.Y);
					CurrentDragAndDropState = DragAndDropState.Mask;
					MaskOverlay.ClearAfterViewCounter();

					MLayer = new MaskLayer((int)(Mask.weight * 200), Mask.shape, Mask.color);
				}
				else if (selectedTool == EditTools.Pan)
				{
					this.Cursor = new Cursor(Properties.Resources.cur_hand_clicked.Handle);
					dragDropMouseOverlayDistance = new PointF(mouseLocationWorld.X - editablePageArea.X, mouseLocationWorld.Y - editablePageArea.Y);
					CurrentDragAndDropState = DragAndDropState.Pan;
				}
				else
				{

				// Uses the status left by the last OnMouseMove. Handles on the selected overlay
				// start Move, Resize or Rotate, Inner selects the hovered overlay, and anything
				// else deselects.
				switch (CurrentMouseLocationStatus)
				{
					case MouseOverlayLocationStatus.Inside:
						if (SelectedOverlay != null)
						{
							// The offset between the grab point and the centre is kept for the
							// Move drag.
							dragDropMouseOverlayDistance = new PointF(mouseLocationWorld.X - SelectedOverlay.CenterPoint.X, mouseLocationWorld.Y - SelectedOverlay.CenterPoint.Y);
							CurrentDragAndDropState = DragAndDropState.Move;
						}
						break;

					case MouseOverlayLocationStatus.VBottom:
						if (SelectedOverlay != null)
						{
							CurrentDragAndDropState = DragAndDropState.Resize;
						}
						break;

					case MouseOverlayLocationStatus.BottomLeft:
						if (SelectedOverlay != null)
						{
							CurrentDragAndDropState = DragAndDropState.Resize;
						}
						break;

					case MouseOverlayLocationStatus.BottomRight:
						if (SelectedOverlay != null)
						{
							CurrentDragAndDropState = DragAndDropState.Resize;
						}
						break;

					case MouseOverlayLocationStatus.VLeft:
						if (SelectedOverlay != null)
						{
							CurrentDragAndDropState = DragAndDropState.Resize;
						}
						break;

					case MouseOverlayLocationStatus.TopLeft:
						if (SelectedOverlay != null)
						{
							CurrentDragAndDropState = DragAndDropState.Resize;
						}
						break;

					case MouseOverlayLocationStatus.VTop:
						if (SelectedOverlay != null)
						{
							CurrentDragAndDropState = DragAndDropState.Resize;
						}
						break;

					case MouseOverlayLocationStatus.VRight:
						if (SelectedOverlay != null)
						{
							CurrentDragAndDropState = DragAndDropState.Resize;
						}
						break;

					case MouseOverlayLocationStatus.TopRight:
						if (SelectedOverlay != null)
						{
							CurrentDragAndDropState = DragAndDropState.Resize;
						}
						break;

					case MouseOverlayLocationStatus.Rotate:
						if (SelectedOverlay != null)
						{
							CurrentDragAndDropState = DragAndDropState.Rotate;
						}
						break;

					case MouseOverlayLocationStatus.Inner:
						// An Inner status only selects; the drag starts on a later press over the
						// now-selected overlay's body.
						if (overlayMouseIsOver != null)
						{
							SelectOverlay(overlayMouseIsOver);
						}
						break;

					default:
						DeselectOverlay(this.SelectedOverlay);
						break;
				}
				}
				#endregion Left click
			}
			else if (e.Button == MouseButtons.Right && selectedTool == EditTools.Pointer)
			{
				#region Right click
				// Right clicks act only with the Pointer tool: empty space deselects and an inner
				// hit selects, without starting a drag.
				switch (CurrentMouseLocationStatus)
				{
					case MouseOverlayLocationStatus.NA:
						DeselectOverlay(this.SelectedOverlay);
						break;

					case MouseOverlayLocationStatus.Inner:
						if (overlayMouseIsOver != null)
						{
							SelectOverlay(overlayMouseIsOver);
						}
						break;

					default:
						break;
				}
				#endregion Right click
			}

			// Raised for any button whenever the cursor was over some part of an overlay.
			if (CurrentMouseLocationStatus != MouseOverlayLocationStatus.NA)
			{
				OnOverlayClicked(e);
			}
		}

		/// <summary>
		/// When the mouse is lifted up from clicking
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// For the Mask tool, the brush is stamped once more at the last stroke point, so a
			// click without movement still paints a dot.
			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Left)
			{
				if (selectedTool == EditTools.Mask)
				{
					if (MaskOverlay.OverlayImage == null || MaskOverlay.SourceWidth == 1 || MaskOverlay.SourceHeight == 1)
					{
						MaskOverlay.OverlayImage = new Bitmap((int)MaskOverlay.ScalePixelsWidth, (int)MaskOverlay.ScalePixelsHeight);
					}

					int width = (int)(Mask.weight * 200);
					int height = (int)(Mask.weight * 200);
					Color tempColor = Mask.color;

					using (Graphics g = Graphics.FromImage(MaskOverlay.OverlayImage))
					{
						g.CompositingMode = CompositingMode.SourceCopy;

						if (Mask.shape == MaskShape.Ellipse)
						{
							g.FillEllipse(new SolidBrush(tempColor), dragDropMouseOverlayDistance.X - width / 2, dragDropMouseOverlayDistance.Y - height / 2, width, height);
						}
						else if (Mask.shape == MaskShape.Rectangle)
						{
							g.FillRectangle(new SolidBrush(tempColor), dragDropMouseOverlayDistance.X - width / 2, dragDropMouseOverlayDistance.Y - height / 2, width, height);
						}
					}
					MLayer.Points.Add(dragDropMouseOverlayDistance);
				}
			}
			// Every button release ends the current drag.
			CurrentDragAndDropState = DragAndDropState.None;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Clears the hover status so OnMouseDown treats the area as empty until the next move.
			CurrentMouseLocationStatus = MouseOverlayLocationStatus.NA;
		}

		/// <summary>
		/// Stroke record for the current mask drag, replaced at each Mask-tool mouse down.
		/// </summary>
		public MaskLayer MLayer { get; private set; }
		#endregion Mouse Action

		#region Overlay Actions
		/// <summary>
		/// Cuts the overlay of the selected overlay to clipboard
		/// </summary>
		public void CutOverlay()
		{
			// Resetting pasteCount makes the first paste after a cut land 30 units from the cut
			// position.
			pasteCount = 0;

			if (SelectedOverlay != null)
			{
				Overlay temp = (SelectedOverlay);
				RemoveOverlay(temp);

				// The removed instance itself goes to the clipboard; each paste clones it.
				clipboardOverlay = (temp);
			}
		}

		/// <summary>
		/// Copys the overlay of the selected overlay to the clipboard
		/// </summary>
		public void CopyOverlay()
		{
			if (SelectedOverlay != null)
			{
				pasteCount = 0;
				// A clone is stored so later edits to the selected overlay do not change the
				// clipboard entry.
				clipboardOverlay = (Overlay)SelectedOverlay.Clone();
			}
		}

		/// <summary>
		/// Pastes the overlay to the screen
		/// </summary>
		public void PasteOverlay()
		{
			if (clipboardOverlay != null)
			{
				// Each paste clones the clipboard, gives the copy a new ID and offsets it by 30
				// world units per paste so far. For example, the third paste after a copy lands 90
				// right and 90 down. It then raises Pasted and selects the copy.
				pasteCount++;
				Overlay tempPaste = (Overlay)(clipboardOverlay.Clone());
				tempPaste.NewId();

				tempPaste.CenterPoint = new System.Drawing.PointF(tempPaste.CenterPoint.X + (pasteCount * 30),
											tempPaste.CenterPoint.Y + (pasteCount * 30));

				AddOverlay(tempPaste);
				OnPasted();
				SelectOverlay(tempPaste);
			}
		}

		#endregion Overlay Actions

		#region Keystroke events
		/// <summary>
		/// Process keyboard shortcuts done while the alignment area has focus
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Keys are ignored during a drag or while any mouse button is held, so keyboard edits
			// never run alongside a mouse edit.
			if (CurrentDragAndDropState == DragAndDropState.None && Control.MouseButtons == 0)
			{
				// Without a background, only undo and redo (Ctrl+Z, Ctrl+Y) pass through to
				// ShortcutKeyDown.
				if (Background == null)
				{
					if (e.Control)
					{
						switch (e.KeyCode)
						{
							case Keys.Y:
								OnShortcutKeyDown(e);
								break;
							case Keys.Z:
								OnShortcutKeyDown(e);
								break;
						}
					}
				}
				else
				{
					UndoAction newAction;

					if (e.Control)
					{
						switch (e.KeyCode)
						{
							// Ctrl+W is consumed without any action.
							case Keys.W:
								break;

							case Keys.X:
								if (SelectedOverlay != null)
								{
									// The reference is kept before CutOverlay clears the
									// selection, so the undo action can restore the overlay by its
									// ID.
									Overlay cut = SelectedOverlay;
									CutOverlay();
									newAction = new RemoveOverlayUndoAction(cut, this, cut.ID);

									if (undoManager != null)
									{
										undoManager.NewAction(newAction);
									}
									OnShortcutKeyDown(e);
								}
								break;

							case Keys.C:
								CopyOverlay();
								if (SelectedOverlay != null)
								{
									OnShortcutKeyDown(e);
								}
								break;

							case Keys.V:
								// Paste is ignored while the Pan or Mask tool is active.
								if (selectedTool == EditTools.Pan || selectedTool == EditTools.Mask)
								{
									break;
								}
								// The earlier selection goes into the undo action with the pasted
								// overlay, which PasteOverlay has just selected. Redo is hooked to
								// OnPasted so it raises Pasted again.
								Overlay oldSelectedOverlay = SelectedOverlay;
								PasteOverlay();

								if (clipboardOverlay != null)
								{
									newAction = new AddOverlayUndoAction(SelectedOverlay, oldSelectedOverlay, this, SelectedOverlay.ID);
									(newAction as AddOverlayUndoAction).AddOverlayUndoActionRedo += new AddOverlayUndoAction.AddOverlayUndoActionRedoEventHandler(OnPasted);

									if (undoManager != null)
									{
										undoManager.NewAction(newAction);
									}
								}
								break;

							case Keys.Z:
								OnShortcutKeyDown(e);
								break;

							case Keys.Y:
								OnShortcutKeyDown(e);
								break;
						}
					}
					else
					{
						// Arrow step is PositionIncrement with Shift and a tenth of it otherwise,
						// by integer division. At zoom 1 that is 50 or 5; at zoom 2 it is 25 or 2.
						int position_snaps = e.Modifiers.HasFlag(Keys.Shift) ? (PositionIncrement) : ((PositionIncrement) / 10);

						switch (e.KeyCode)
						{
							case Keys.Delete:
								if (SelectedOverlay != null)
								{
									Overlay temp = SelectedOverlay;

									RemoveOverlay(SelectedOverlay);

									newAction = new RemoveOverlayUndoAction(temp, this, temp.ID);

									if (undoManager != null)
									{
										undoManager.NewAction(newAction);
									}
								}
								break;

							case Keys.Up:
								if (SelectedOverlay != null)
								{
									// The undo action stores the requested Y and the old Y before
									// the move; MoveSelectedOverlay may clamp the position
									// actually applied.
									newAction = new OverlayYUndoAction(SelectedOverlay.CenterPoint.Y - position_snaps, SelectedOverlay.CenterPoint.Y, this, SelectedOverlay.ID);
									MoveSelectedOverlay(new PointF(SelectedOverlay.CenterPoint.X, SelectedOverlay.CenterPoint.Y - position_snaps));
									undoManager?.NewAction(newAction);
									Invalidate();
								}
								break;

							case Keys.Down:
								if (SelectedOverlay != null)
								{
									newAction = new OverlayYUndoAction(SelectedOverlay.CenterPoint.Y + position_snaps, SelectedOverlay.CenterPoint.Y, this, SelectedOverlay.ID);
									MoveSelectedOverlay(new PointF(SelectedOverlay.CenterPoint.X, SelectedOverlay.CenterPoint.Y + position_snaps));
									undoManager?.NewAction(newAction);
									Invalidate();
								}
								break;

							case Keys.Left:
								if (SelectedOverlay != null)
								{
									newAction = new OverlayXUndoAction(SelectedOverlay.CenterPoint.X - position_snaps, SelectedOverlay.CenterPoint.X, this, SelectedOverlay.ID);
									MoveSelectedOverlay(new PointF(SelectedOverlay.CenterPoint.X - position_snaps, SelectedOverlay.CenterPoint.Y));
									undoManager?.NewAction(newAction);
									Invalidate();
								}
								break;

							case Keys.Right:
								if (SelectedOverlay != null)
								{
									newAction = new OverlayXUndoAction(SelectedOverlay.CenterPoint.X + position_snaps, SelectedOverlay.CenterPoint.X, this, SelectedOverlay.ID);
									MoveSelectedOverlay(new PointF(SelectedOverlay.CenterPoint.X + position_snaps, SelectedOverlay.CenterPoint.Y));
									undoManager?.NewAction(newAction);
									Invalidate();
								}
								break;
						}
					}
				}
				// Repaints after any handled key, including the no-background path.
				Invalidate();
			}
		}
		#endregion Keystroke events
		#endregion EventHandlers

		/// <summary>
		/// When an overlay has been pasted
		/// </summary>
		[Category("Action")]
		public event PastedEventHandler Pasted;

		private void OnPasted()
		{
			if (Pasted != null)
			{
				Pasted();
			}
		}

		/// <summary>
		/// Clamps the new centre so the overlay cannot leave the page entirely. If it would lie
		/// wholly past an edge, its near side is placed on that edge. The bounds are the page
		/// shifted by Background.SourceX/SourceY, so Background must be set. For example, page Y 0,
		/// height 1000, SourceY 0 and half-height 100: a requested Y of 1200 becomes 1100.
		/// </summary>
		public void MoveSelectedOverlay(PointF newCenterPoint)
		{
			if (SelectedOverlay != null)
			{
				float halfWidth = SelectedOverlay.ScalePixelsWidth / 2;
				float halfHeight = SelectedOverlay.ScalePixelsHeight / 2;
				PointF locationLimitedMovedPoint = PointF.Empty;

				// Vertical clamp first, then horizontal with the same rule.
				if (newCenterPoint.Y - halfHeight > (editablePageArea.Height + editablePageArea.Y + Background.SourceY))
				{
					locationLimitedMovedPoint.Y = halfHeight + editablePageArea.Height + editablePageArea.Y + Background.SourceY;
				}
				else if (newCenterPoint.Y + halfHeight < editablePageArea.Y + Background.SourceY)
				{
					locationLimitedMovedPoint.Y = editablePageArea.Y + Background.SourceY - halfHeight;
				}
				else
				{
					locationLimitedMovedPoint.Y = newCenterPoint.Y;
				}

				if (newCenterPoint.X - halfWidth > (editablePageArea.Width + editablePageArea.X + Background.SourceX))
				{
					locationLimitedMovedPoint.X = halfWidth + editablePageArea.Width + editablePageArea.X + Background.SourceX;
				}
				else if (newCenterPoint.X + halfWidth < editablePageArea.X + Background.SourceX)
				{
					locationLimitedMovedPoint.X = editablePageArea.X + Background.SourceX - halfWidth;
				}
				else
				{
					locationLimitedMovedPoint.X = newCenterPoint.X;
				}
				SelectedOverlay.CenterPoint = locationLimitedMovedPoint;
			}
		}

		#region rendering

		/// <summary>
		/// Draws the current render to the screen, caching the layers below and above the selected overlay
		/// </summary>
		protected virtual void DrawRenderToScreen(Graphics graph, bool simulatePrint)
		{
			// Both cached layers are rebuilt only after DrawRenderReset. Between resets a repaint
			// just composites them around the selected overlay, which is redrawn every time
			// because it is the one being dragged or nudged.
			if (predrawRender == false)
			{
				bottomRender.Dispose();
				topRender.Dispose();

				bottomRender = new Bitmap(Width, (Height));
				topRender = new Bitmap(Width, (Height));

				using (Graphics b = Graphics.FromImage(bottomRender))
				{
					b.Clear(Color.Transparent);
					DrawRenderSub(b, DrawRenderMode.Bottom, simulatePrint);
				}
				using (Graphics t = Graphics.FromImage(topRender))
				{
					t.Clear(Color.Transparent);
					DrawRenderSub(t, DrawRenderMode.Top, simulatePrint);
				}

				predrawRender = true;
			}

			// Composite order: clear, ruler corner, bottom cache, selected overlay, top cache,
			// mask, then the ruler corner again so nothing drawn over the top-left corner stays
			// visible.
			graph.Clear(SelectedClearColor);

			if (horzRuler.Visible && vertRuler.Visible)
			{
				// Grey square where the two rulers meet.
				graph.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle(0, 0, vertRuler.Width, horzRuler.Height));
			}

			graph.DrawImage(bottomRender, Point.Empty);

			DrawRenderSub(graph, DrawRenderMode.Select, simulatePrint);

			graph.DrawImage(topRender, Point.Empty);

			DrawRenderSub(graph, DrawRenderMode.Mask, simulatePrint);

			if (horzRuler.Visible && vertRuler.Visible)
			{
				graph.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle(0, 0, vertRuler.Width, horzRuler.Height));
			}
		}

		public void DrawRenderReset()
		{
			predrawRender = false;
		}

		/// <summary>
		/// Slice of the scene DrawRenderSub paints: overlays before the selected one plus the
		/// background (Bottom), the selected one (Select), those after it (Top), or the mask
		/// (Mask).
		/// </summary>
		private enum DrawRenderMode
		{
			Print,
			Bottom,
			Select,
			Top,
			Mask,
		}

		/// <summary>
		/// Sets up the world-to-screen transform, publishes the scale to scalingInfo, clips, then
		/// draws only the part of the scene for the given mode. Any failure logs, shows a message
		/// and exits the application.
		/// </summary>
		private void DrawRenderSub(Graphics graph, DrawRenderMode mode, bool simulatePrint)
		{
			try
			{
				// Speed-first settings, since Select and Mask layers are redrawn on every repaint.
				graph.InterpolationMode = InterpolationMode.NearestNeighbor;
				graph.PixelOffsetMode = PixelOffsetMode.HighSpeed;
				graph.SmoothingMode = SmoothingMode.HighSpeed;
				graph.CompositingQuality = CompositingQuality.HighSpeed;
				graph.CompositingMode = CompositingMode.SourceOver;

				float g_scale_x = 1;
				float g_scale_y = 1;
				float scale = zoom;

				// With rulers, world scales to screen by zoom times imageToDrawingAreaScaleFactor,
				// and the origin moves so that Pan and Tilt sit just past the ruler strip. Ceiling
				// keeps the origin on whole pixels.
				if (horzRuler.Visible && vertRuler.Visible)
				{
					g_scale_x = scale * imageToDrawingAreaScaleFactor;
					g_scale_y = (scale * imageToDrawingAreaScaleFactor);
					graph.TranslateTransform((float)Math.Ceiling((-Pan * g_scale_x) + drawingAreaOffset.X), (float)Math.Ceiling((-Tilt * g_scale_y) + drawingAreaOffset.Y));
				}
				else
				{
					float maxDimension;
					if (editablePageArea.Height > editablePageArea.Width)
					{
						maxDimension = editablePageArea.Height;
					}
					else
					{
						maxDimension = editablePageArea.Width;
					}

					// Without rulers, the scale is computed from the control size against the
					// page's longer side.
					g_scale_x = scale * (Width / maxDimension / 200f);
					g_scale_y = (scale * (Height / maxDimension / 200f));
					graph.TranslateTransform(-Pan * g_scale_x, -Tilt * g_scale_y);
				}

				// ScreenOffsetX/Y shift the whole scene in world units.
				graph.TranslateTransform((ScreenOffsetX) * g_scale_x, (ScreenOffsetY) * g_scale_y);
				// Overlays read these factors from scalingInfo during Draw, so they are set before
				// any drawing.
				scalingInfo.GlobalScaleFactorX = g_scale_x;
				scalingInfo.GlobalScaleFactorY = g_scale_y;

				if (UseClipping)
				{
					// The clip spans the page plus a margin equal to its X or Y offset on each
					// side. For example, page X 100 and width 1000 give a clip 1200 world units
					// wide.
					graph.SetClip(new RectangleF(
							-ScreenOffsetX * g_scale_x,
							-ScreenOffsetY * g_scale_y,
							(((EditablePageArea.X * 2) + EditablePageArea.Width) * g_scale_x),
							(((EditablePageArea.Y * 2) + EditablePageArea.Height) * g_scale_y)
							));
				}

				if (mode == DrawRenderMode.Bottom && Background != null)
				{
					// The background is drawn page-relative, and the translation is undone right
					// after so overlays keep world coordinates.
					graph.TranslateTransform(EditablePageArea.X * g_scale_x, EditablePageArea.Y * g_scale_y);
					Background.Draw(graph, scalingInfo, false, simulatePrint);
					graph.TranslateTransform(-(EditablePageArea.X * g_scale_x), -(EditablePageArea.Y * g_scale_y));
				}
				else if (mode == DrawRenderMode.Bottom)
				{
					graph.FillRectangle(Brushes.White, new RectangleF(EditablePageArea.X * g_scale_x, EditablePageArea.Y * g_scale_y, EditablePageArea.Width * g_scale_x, EditablePageArea.Height * g_scale_y));
				}
				// Print simulation narrows the clip to the area the machine can paint.
				if (simulatePrint && UseClipping)
				{
					graph.SetClip(new RectangleF(((ClippingArea.X - ScreenOffsetX) * g_scale_x), ((ClippingArea.Y - ScreenOffsetY) * g_scale_y), (ClippingArea.Width * g_scale_x), (ClippingArea.Height * g_scale_y)));
				}

				// Overlays count as Bottom until the selected one is reached.
				DrawRenderMode layer = DrawRenderMode.Bottom;

				// Overlays and the mask are drawn shifted by the platen offset, which OnMouseMove
				// removes again for hit tests.
				graph.TranslateTransform(PlatenCenterOffset(Platen).X * 200f * g_scale_x, PlatenCenterOffset(Platen).Y * 200f * g_scale_y);

				if (mode == DrawRenderMode.Mask && MaskOverlay != null)
				{
					MaskOverlay.DrawMask(graph, scalingInfo, false, simulatePrint);
				}

				// Walks overlays in draw order: the layer becomes Select at the selected one and
				// Top after it, so each mode draws only its slice. With no selection every overlay
				// is Bottom, so Select and Top draw nothing.
				foreach (Overlay drawOverlay in Overlays)
				{
					if (drawOverlay.Selected)
					{
						layer = DrawRenderMode.Select;
					}

					if (layer == mode)
					{
						drawOverlay.Draw(graph, scalingInfo, false, simulatePrint);
					}
					if (drawOverlay.Selected)
					{
						layer = DrawRenderMode.Top;
					}
				}
				graph.TranslateTransform(-PlatenCenterOffset(Platen).X * 200f * g_scale_x, -PlatenCenterOffset(Platen).Y * 200f * g_scale_y);

				graph.ResetTransform();
			}
			catch (Exception ex)
			{
				// Rendering failures are treated as fatal: logged, reported and followed by an
				// application exit.
				Common.LogError(-4016, ex);
				MessageBox.Show(Properties.Resources.ForceExit + "(-4016)");
				Application.Exit();
			}
		}
		#endregion rendering

		#region scrollbars

		/// <summary>
		/// Clears images defined and calculates a screen area
		/// </summary>
		public void ClearOverlays()
		{
			// Resets the cache so removed overlays stop showing.
			Overlays.Clear();

			DrawRenderReset();
		}

		/// <summary>
		/// Clears the images along with the counter and reset the screen area
		/// </summary>
		public void ClearAll()
		{
			SetBackground(null);
			ClearOverlays();
		}

		/// <summary>
		/// Recomputes scrollbar ranges from the page and zoom. SmallChange is 50/zoom and
		/// LargeChange 500/zoom, and the range runs from page start + LargeChange to page end +
		/// LargeChange. For example, page X 0, width 2800 and zoom 1 give min 500 and max 3300.
		/// Failures are fatal.
		/// </summary>
		private void ResizeScrollBars()
		{
			try
			{
				if (!DesignMode)
				{
					#region Horizontal Axis

					hScrollBar.SmallChange = (int)(50f / zoom);
					hScrollBar.LargeChange = (int)(500f / zoom);

					int max = 0;
					int min = 0;

					max = (int)(EditablePageArea.X + EditablePageArea.Width);
					min = (int)(EditablePageArea.X + hScrollBar.LargeChange);

					max += hScrollBar.LargeChange;

					// Value must lie between Minimum and Maximum when it is assigned, so it is
					// moved into the new range first, with Maximum raised if needed.
					if (hScrollBar.Value < min)
					{
						if (min > hScrollBar.Maximum)
						{
							hScrollBar.Maximum = min;
						}
						hScrollBar.Value = min;
					}

					hScrollBar.Minimum = min;

					if (hScrollBar.Value > max)
					{
						hScrollBar.Value = max;
					}
					hScrollBar.Maximum = max;

					// Value is recomputed from its fraction of Maximum and rounded, then kept at
					// or above Minimum.
					decimal hdecimalValue = (decimal)hScrollBar.Value / (decimal)hScrollBar.Maximum;

					int valueTemp = (int)(decimal.Round((decimal)hScrollBar.Maximum * hdecimalValue));
					if (valueTemp >= hScrollBar.Minimum)
					{
						hScrollBar.Value = valueTemp;
					}
					else
					{
						hScrollBar.Value = hScrollBar.Minimum;
					}

					// The scrollbar shows only when zoom exceeds 1. Otherwise the view centres on
					// the page: Value becomes half the page width when that is in range, else
					// Minimum.
					if ((Width * zoom) > Width)
					{
						hScrollBar.Visible = true;
					}
					else
					{
						hScrollBar.Visible = false;
						if (
							(int)(decimal.Round((decimal)EditablePageArea.Width / 2)) < hScrollBar.Minimum ||
							(int)(decimal.Round((decimal)EditablePageArea.Width / 2)) > hScrollBar.Maximum)
						{
							hScrollBar.Value = hScrollBar.Minimum;
						}
						else
						{
							hScrollBar.Value = (int)(decimal.Round((decimal)EditablePageArea.Width / 2));
						}
					}

					#endregion Horizontal Axis

					#region Vertical Axis

					// Same range rules on the vertical axis, using page Y and height.
					vScrollBar.SmallChange = (int)(50f / zoom);
					vScrollBar.LargeChange = (int)(500f / zoom);

					max = 0;
					min = 0;

					max = (int)(EditablePageArea.Y + EditablePageArea.Height);
					min = (int)(EditablePageArea.Y + vScrollBar.LargeChange);
					max += vScrollBar.LargeChange;

					if (vScrollBar.Value < min)
					{
						if (min > vScrollBar.Maximum)
						{
							vScrollBar.Maximum = min;
						}

						vScrollBar.Value = min;
					}

					vScrollBar.Minimum = min;

					if (vScrollBar.Value > max)
					{
						vScrollBar.Value = max;
					}
					vScrollBar.Maximum = max;

					decimal vdecimalValue = (decimal)vScrollBar.Value / (decimal)vScrollBar.Maximum;

					vScrollBar.Value = (int)(decimal.Round((decimal)vScrollBar.Maximum * vdecimalValue));

					if ((Height * zoom) > Height)
					{
						vScrollBar.Visible = true;
					}
					else
					{
						vScrollBar.Visible = false;
						// When hidden, the view centres vertically on half the page height.
						vScrollBar.Value = (int)(decimal.Round((decimal)EditablePageArea.Height / 2));
					}

					#endregion Vertical Axis
				}
				else
				{
					// In the designer, the ranges are collapsed to zero.
					hScrollBar.Minimum = 0;
					hScrollBar.Maximum = 0;
					vScrollBar.Minimum = 0;
					vScrollBar.Maximum = 0;
				}
			}
			catch (Exception ex)
			{
				Common.LogError(-4017, ex);
				MessageBox.Show(Properties.Resources.ForceExit + "(-4017)");
				Application.Exit();
			}
		}

		private void vScrollBar_ValueChanged(object sender, EventArgs e)
		{
			// Any scroll moves the view, so the cached layers are rebuilt on the next paint.
			DrawRenderReset();
			Invalidate();
		}

		private void hScrollBar_ValueChanged(object sender, EventArgs e)
		{
			DrawRenderReset();
			Invalidate();
		}

		#endregion scrollbars

		#region Overlays public methods

		/// <summary>
		/// Sets the overlay to use as a background
		/// </summary>
		/// <param name="background"></param>
		public void SetBackground(IOverlay background)
		{
			// Resets the cache because the background is part of the bottom layer.
			Background = background;
			DrawRenderReset();
		}

		/// <summary>
		/// Sets the overlay to use as a mask
		/// </summary>
		/// <param name="maskOverlay"></param>
		public void SetMaskOverlay(IMaskOverlay maskOverlay)
		{
			// Resets the cache so the next paint uses the new mask.
			MaskOverlay = maskOverlay;
			DrawRenderReset();
		}

		/// <summary>
		/// Adds an overlay to our list of overlays.
		/// </summary>
		/// <param name="overlay"></param>
		public void AddOverlay(IOverlay overlay)
		{
			// Creates the list if needed and appends the overlay, which places it on top in draw
			// order.
			if (Overlays == null)
			{
				Overlays = new List<IOverlay>();
			}

			Overlays.Add(overlay);
		}

		/// <summary>
		/// Adds an overlay to draw since we need to preserve order
		/// </summary>
		/// <param name="inOverlay"></param>
		public void InsertOverlay(IOverlay inOverlay)
		{
			// Rebuilds the list with inOverlay placed before the first overlay whose ID is
			// greater, or at the end if there is none. For example, IDs 1, 3, 5 with 4 inserted
			// give 1, 3, 4, 5.
			List<IOverlay> newOverlays = new List<IOverlay>();
			bool hasAdded = false;
			foreach (Overlay nextOverlay in Overlays)
			{
				if (nextOverlay.ID > inOverlay.ID && hasAdded == false)
				{
					newOverlays.Add(inOverlay);
					hasAdded = true;
				}
				newOverlays.Add(nextOverlay);
			}
			if (hasAdded == false)
			{
				newOverlays.Add(inOverlay);
			}

			Overlays = newOverlays;
		}

		/// <summary>
		/// Removes an overlay from our list of overlays.
		/// </summary>
		/// <param name="overlay"></param>
		public void RemoveOverlay(IOverlay overlay)
		{
			// Deselects first so SelectedOverlay never points at a removed overlay and
			// OverlayUnselected is raised.
			if (Overlays != null && Overlays.Count > 0 && Overlays.Contains(overlay))
			{
				if (overlay.Selected)
				{
					DeselectOverlay(overlay);
				}

				Overlays.Remove(overlay);
			}
		}

		#region Selecting Overlays

		public void SelectOverlay(IOverlay overlay)
		{
			// Only overlays in the list can be selected. The old selection flag is cleared, the
			// list's own instance is taken, OverlaySelected is raised, the cache is reset because
			// the layer split changed, and focus is taken so shortcuts reach OnKeyDown.
			if (Overlays != null && Overlays.Count > 0 && Overlays.Contains(overlay))
			{
				if (SelectedOverlay != null)
					SelectedOverlay.Selected = false;

				// The instance stored in the list is taken and cast to Overlay.
				SelectedOverlay = (Overlay)Overlays[Overlays.IndexOf(overlay)];
				SelectedOverlay.Selected = true;
				OnOverlaySelected(SelectedOverlay, new OverlaySelectedEventArgs(SelectedOverlay));
				DrawRenderReset();
				Focus();
			}
		}

		public void DeselectOverlay(IOverlay overlay)
		{
			// Acts only when the given overlay is the current selection; null and other overlays
			// are ignored.
			if (overlay != null && Overlays.Count > 0 && Overlays.Contains(overlay))
			{
				if (SelectedOverlay != null && overlay == SelectedOverlay)
				{
					SelectedOverlay.Selected = false;
					SelectedOverlay = null;
					OnOverlayUnselected(overlay, new EventArgs());
					DrawRenderReset();
					Focus();
				}
			}
		}
		#endregion Selecting Overlays
		#endregion Overlays public methods

		protected virtual void DrawRenderToPrint(Graphics graph)
		{
			// Draws every overlay and the mask at scale 1 with the print flag set, shifted so
			// totalImageArea's corner lands at the origin. SetImageArea sets that area. Failures
			// are fatal.
			try
			{
				graph.Clear(SelectedPrintClearColor);
				graph.TranslateTransform(-totalImageArea.X, -totalImageArea.Y);
				scalingInfo.GlobalScaleFactorX = 1;
				scalingInfo.GlobalScaleFactorY = 1;

				// Same platen shift as on screen, in plain world units.
				graph.TranslateTransform(PlatenCenterOffset(Platen).X * 200f, PlatenCenterOffset(Platen).Y * 200f);

				foreach (Overlay drawOverlay in Overlays)
				{
					if (drawOverlay != null)
					{
						drawOverlay.Draw(graph, scalingInfo, true, false);
					}
				}
				MaskOverlay.DrawMask(graph, scalingInfo, true, false);

				graph.TranslateTransform(-PlatenCenterOffset(Platen).X * 200f * scalingInfo.GlobalScaleFactorX, -PlatenCenterOffset(Platen).Y * 200f * scalingInfo.GlobalScaleFactorY);

				graph.ResetTransform();
			}
			catch (Exception ex)
			{
				Common.LogError(-4018, ex);
				MessageBox.Show(Properties.Resources.ForceExit + "(-4018)");
				Application.Exit();
			}
		}

		public void SetImageArea(PointF offset)
		{
			// The accumulators start inverted (minimum at the page end, maximum at the page start)
			// so the first overlay sets them. With no overlays the area has width and height equal
			// to minus the page size.
			float y1 = offset.Y + EditablePageArea.Height;
			float y2 = offset.Y;
			float x1 = offset.X + EditablePageArea.Width;
			float x2 = offset.X;
			foreach (Overlay overlay in Overlays)
			{
				PointF loc = overlay.CenterPoint;

				// Adds the platen shift so the bounds match where overlays are drawn.
				loc.X += PlatenCenterOffset(Platen).X * 200f;
				loc.Y += PlatenCenterOffset(Platen).Y * 200f;

				// Corners of the overlay's rotated rectangle.
				PointF[] tempArr = Common.RotatePointCoords(loc, new SizeF(overlay.ScalePixelsWidth, overlay.ScalePixelsHeight), overlay.AngleRadians);
				float ty1 = offset.Y + EditablePageArea.Height;
				float ty2 = offset.Y;
				float tx1 = offset.X + EditablePageArea.Width;
				float tx2 = offset.X;

				for (int i = 0; i < tempArr.Length; i++)
				{
					if (ty1 > tempArr[i].Y)
						ty1 = tempArr[i].Y;
					if (ty2 < tempArr[i].Y)
						ty2 = tempArr[i].Y;

					if (tx1 > tempArr[i].X)
						tx1 = tempArr[i].X;
					if (tx2 < tempArr[i].X)
						tx2 = tempArr[i].X;
				}

				// The overlay's box is clipped to the page placed at offset.
				if (ty1 < offset.Y)
					ty1 = offset.Y;

				if (ty2 > offset.Y + EditablePageArea.Height)
					ty2 = offset.Y + EditablePageArea.Height;

				if (tx1 < offset.X)
					tx1 = offset.X;

				if (tx2 > offset.X + EditablePageArea.Width)
					tx2 = offset.X + EditablePageArea.Width;

				// Merged into the running box. For example, one overlay spanning X 200..400 on a
				// page at offset 0, width 1000, gives X 200 and width 200.
				if (y1 > ty1)
					y1 = ty1;
				if (y2 < ty2)
					y2 = ty2;

				if (x1 > tx1)
					x1 = tx1;
				if (x2 < tx2)
					x2 = tx2;
			}

			// The result is written into the field that DrawRenderToPrint reads.
			totalImageArea.X = x1;
			totalImageArea.Y = y1;
			totalImageArea.Width = x2 - x1;
			totalImageArea.Height = y2 - y1;
		}

		public Bitmap getPrintPreview(bool whiteChange)
		{
			// Builds a page-sized preview in three steps: the background's source rectangle copied
			// 1:1, then overlays and mask drawn by DrawPreviewRender into a separate bitmap, then
			// that bitmap composited on top.
			Bitmap tempImage = new Bitmap((int)(EditablePageArea.Width), (int)(EditablePageArea.Height));
			Bitmap tempOverlay = new Bitmap((int)(EditablePageArea.Width), (int)(EditablePageArea.Height));

			using (Graphics g = Graphics.FromImage(tempImage))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				// Draws only the background's source rectangle, at the origin, in pixel units.
				g.DrawImage(Background.OverlayImage, 0, 0, new RectangleF(Background.SourceX, Background.SourceY, Background.SourceWidth, Background.SourceHeight), GraphicsUnit.Pixel);
			}

			using (Graphics g2 = Graphics.FromImage(tempOverlay))
			{
				g2.InterpolationMode = InterpolationMode.HighQualityBicubic;
				DrawPreviewRender(g2);
			}

			Bitmap previewBitmap = new Bitmap((int)(EditablePageArea.Width), (int)(EditablePageArea.Height));

			using (Graphics g = Graphics.FromImage(previewBitmap))
			{
				g.DrawImage(tempImage, 0, 0, (int)(EditablePageArea.Width), (int)(EditablePageArea.Height));

				ImageAttributes attr = new ImageAttributes();
				// One entry per alpha value of pure white. When whiteChange is false, all of them
				// map to fully transparent so the background shows through white parts of
				// overlays; otherwise the attributes are empty and the layer is drawn unchanged.
				ColorMap[] map = new ColorMap[256];

				if (whiteChange == false)
				{
					// Change white to transparent
					for (int i = 0; i < 256; i++)
					{
						map[i] = new ColorMap();
						map[i].OldColor = Color.FromArgb(i, 255, 255, 255);
						map[i].NewColor = Color.FromArgb(0, 255, 255, 255);
					}
					attr.SetRemapTable(map);
				}
				g.DrawImage(tempOverlay, new Rectangle(0, 0, (int)(EditablePageArea.Width), (int)(EditablePageArea.Height)), 0, 0, (int)(EditablePageArea.Width), (int)(EditablePageArea.Height), GraphicsUnit.Pixel, attr);
				attr.Dispose();
			}
			tempImage.Dispose();
			tempOverlay.Dispose();
			// The caller owns the returned bitmap; both temporary bitmaps are disposed above.
			return previewBitmap;
		}

		protected virtual void DrawPreviewRender(Graphics graph)
		{
			try
			{
				// Page-relative rendering at scale 1 with a transparent base so only overlays and
				// mask show.
				graph.Clear(Color.Transparent);

				// Translating by the screen offset minus the page origin puts the page's corner at
				// (0,0) of the preview bitmap. Failures are fatal.
				graph.TranslateTransform(ScreenOffsetX - EditablePageArea.X, ScreenOffsetY - EditablePageArea.Y);
				scalingInfo.GlobalScaleFactorX = 1;
				scalingInfo.GlobalScaleFactorY = 1;

				graph.TranslateTransform(PlatenCenterOffset(Platen).X * 200f, PlatenCenterOffset(Platen).Y * 200f);

				foreach (Overlay drawOverlay in Overlays)
				{
					if (drawOverlay != null)
					{
						drawOverlay.Draw(graph, scalingInfo, true, false);
					}
				}
				MaskOverlay.DrawMask(graph, scalingInfo, true, false);

				graph.TranslateTransform(-PlatenCenterOffset(Platen).X * 200f, -PlatenCenterOffset(Platen).Y * 200f);

				graph.ResetTransform();
			}
			catch (Exception ex)
			{
				Common.LogError(-4019, ex);
				MessageBox.Show(Properties.Resources.ForceExit + "(-4019)");
				Application.Exit();
			}
		}

		#region Overlay Manipulation

		public void SetRulerResolution(UnitType prevType, UnitType newType)
		{
			// Converts ruler DPI between units with the inch factors (2.54 cm and 25.4 mm per
			// inch) and sets tick spacing: major interval 1 for inches, 2 for cm and 20 for mm.
			// For example, 200 per inch becomes 78.74 per cm and 7.874 per mm. The same unit, or a
			// pair not listed, leaves the rulers unchanged.
			if (prevType == UnitType.Inch)
			{
				switch (newType)
				{
					case UnitType.Centimeter:
						horzRuler.Dpi = horzRuler.Dpi / 2.54f;
						horzRuler.MajorInterval = 2;
						vertRuler.Dpi = vertRuler.Dpi / 2.54f;
						vertRuler.MajorInterval = 2;
						break;
					case UnitType.Millimeter:
						horzRuler.Dpi = horzRuler.Dpi / 25.4f;
						horzRuler.MajorInterval = 20;
						vertRuler.Dpi = vertRuler.Dpi / 25.4f;
						vertRuler.MajorInterval = 20;
						break;
				}
			}

			if (prevType == UnitType.Centimeter)
			{
				switch (newType)
				{
					case UnitType.Inch:
						horzRuler.Dpi = horzRuler.Dpi * 2.54f;
						horzRuler.MajorInterval = 1;
						vertRuler.Dpi = vertRuler.Dpi * 2.54f;
						vertRuler.MajorInterval = 1;
						break;

					case UnitType.Millimeter:
						horzRuler.Dpi = horzRuler.Dpi / 10;
						horzRuler.MajorInterval = 20;
						vertRuler.Dpi = vertRuler.Dpi / 10;
						vertRuler.MajorInterval = 20;
						break;
				}
			}

			if (prevType == UnitType.Millimeter)
			{
				switch (newType)
				{
					case UnitType.Centimeter:
						horzRuler.Dpi = horzRuler.Dpi * 10;
						horzRuler.MajorInterval = 2;
						vertRuler.Dpi = vertRuler.Dpi * 10;
						vertRuler.MajorInterval = 2;
						break;

					case UnitType.Inch:
						horzRuler.Dpi = horzRuler.Dpi * 25.4f;
						horzRuler.MajorInterval = 1;
						vertRuler.Dpi = vertRuler.Dpi * 25.4f;
						vertRuler.MajorInterval = 1;
						break;
				}
			}
		}

		public void MoveOverlaysLocation(float xInch, float yInch)
		{
			// Shifts every overlay by the given inches at 200 world units per inch; for example,
			// 0.5 and -1 move 100 right and 200 up.
			foreach (Overlay drawOverlay in Overlays)
			{
				drawOverlay.CenterPoint = new PointF(drawOverlay.CenterPoint.X + (xInch * 200), drawOverlay.CenterPoint.Y + (yInch * 200));
			}

			// The mask moves by the same amount so it stays aligned with the overlays.
			MaskOverlay.CenterPoint = new PointF(MaskOverlay.CenterPoint.X + (xInch * 200), MaskOverlay.CenterPoint.Y + (yInch * 200));
		}

		#endregion Overlay Manipulation

		public void SetGlobalScalingConstants()
		{
			// Derives the screen/world factors from the control's MinimumSize less the ruler
			// strip, fitting the page's longer side. This needs the rulers to exist.
			drawingAreaOffset = new PointF(vertRuler.Width, horzRuler.Height);
			// Calculate the amount of rasters we have vertically and horizontally on paper
			float maxDimension;
			if (EditablePageArea.Height > EditablePageArea.Width)
			{
				maxDimension = EditablePageArea.Height;
			}
			else
			{
				maxDimension = EditablePageArea.Width;
			}
			// Pixels available per inch of the page's longer side on each axis. For example,
			// MinimumSize height 620, ruler height 20 and longest side 3000 (15 inches) give 40,
			// so imageToDrawingArea becomes 0.2 and drawingAreaToImage 5.
			float imageToDrawingAreaScaleFactorX = (MinimumSize.Width - drawingAreaOffset.X) / (maxDimension / 200f);
			float imageToDrawingAreaScaleFactorY = (MinimumSize.Height - drawingAreaOffset.Y) / (maxDimension / 200f);

			// A wider control is limited by its height, so the Y factor is used; a taller one uses
			// the X factor.
			if (Width >= Height)
			{
				imageToDrawingAreaScaleFactor = imageToDrawingAreaScaleFactorY / 200f;
				drawingAreaToImageScaleFactor = 200f / imageToDrawingAreaScaleFactorY;
				imageToPrintScaleFactor = Common.PRINT_TARGET_RESOLUTION / 200f;
				horzRuler.Dpi = imageToDrawingAreaScaleFactorY;
				vertRuler.Dpi = imageToDrawingAreaScaleFactorY;
			}
			else if (Height > Width)
			{
				imageToDrawingAreaScaleFactor = imageToDrawingAreaScaleFactorX / 200f;
				drawingAreaToImageScaleFactor = 200f / imageToDrawingAreaScaleFactorX;
				imageToPrintScaleFactor = Common.PRINT_TARGET_RESOLUTION / 200f;
				horzRuler.Dpi = imageToDrawingAreaScaleFactorX;
				vertRuler.Dpi = imageToDrawingAreaScaleFactorX;
			}
			// When the control is smaller than the ruler strip, each ruler takes its own axis
			// factor.
			if (Width - drawingAreaOffset.X < 0 || Height - drawingAreaOffset.Y < 0)
			{
				horzRuler.Dpi = imageToDrawingAreaScaleFactorX;
				vertRuler.Dpi = imageToDrawingAreaScaleFactorY;
			}

			// Copied into scalingInfo so overlays and the mouse mapping use the same factor.
			scalingInfo.DrawingAreaToImageScaleFactor = drawingAreaToImageScaleFactor;
			scalingInfo.Zoom = zoom;

			// The rulers were set per inch above and are converted here for cm or mm, the same way
			// SetRulerResolution does.
			switch (CurrentUnitType)
			{
				case UnitType.Centimeter:
					horzRuler.Dpi = horzRuler.Dpi / 2.54f;
					horzRuler.MajorInterval = 2;
					vertRuler.Dpi = vertRuler.Dpi / 2.54f;
					vertRuler.MajorInterval = 2;
					break;

				case UnitType.Millimeter:
					horzRuler.Dpi = horzRuler.Dpi / 25.4f;
					horzRuler.MajorInterval = 20;
					vertRuler.Dpi = vertRuler.Dpi / 25.4f;
					vertRuler.MajorInterval = 20;
					break;
			}
		}

		public AlignmentArea()
		{
			// Builds defaults and child controls. SetGlobalScalingConstants runs once the rulers
			// exist, and setting EditablePageArea last runs it again for the default page.
			alignmentFeatures = new GT300AlignmentFeatureSet();
			SelectedClearColor = SelvaLix.ASSystem.Colors.DefaultClearColor;
			SelectedPrintClearColor = SelvaLix.ASSystem.Colors.DefaultPrintClearColor;


			// Double buffering avoids flicker from the Refresh on every mouse move.
			DoubleBuffered = true;

			Overlays = new List<IOverlay>();
			CalInfo = new CalibrationInfo(0, 0, 0, 1, 1);

			// The backing fields are set directly because the Zoom setter touches the rulers,
			// which are created below; 50 is the step the Zoom setter gives at zoom 1.
			zoom = 1f;
			position_increment = 50;

			// Both scrollbars dock to the edges and reset the render cache when their value
			// changes.
			hScrollBar = new System.Windows.Forms.HScrollBar();
			hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			hScrollBar.Cursor = System.Windows.Forms.Cursors.Default;
			hScrollBar.ValueChanged += new System.EventHandler(hScrollBar_ValueChanged);

			vScrollBar = new System.Windows.Forms.VScrollBar();
			vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			vScrollBar.Cursor = System.Windows.Forms.Cursors.Default;
			vScrollBar.ValueChanged += new System.EventHandler(vScrollBar_ValueChanged);

			// Rulers start hidden at 200 per inch in inches; OnPaint shows them once there is
			// content.
			horzRuler = new Lyquidity.UtilityLibrary.Controls.RulerControl();
			horzRuler.Size = new System.Drawing.Size(681, 20);
			horzRuler.Location = new System.Drawing.Point(20, 0);
			horzRuler.MajorInterval = 1;
			horzRuler.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			horzRuler.ScaleMode = enumScaleMode.smInches;
			horzRuler.VerticalNumbers = false;
			horzRuler.Dpi = 200f;
			horzRuler.ForeColor = Color.Gray;
			horzRuler.Visible = false;

			vertRuler = new Lyquidity.UtilityLibrary.Controls.RulerControl();
			vertRuler.Size = new System.Drawing.Size(20, 600);
			vertRuler.Location = new System.Drawing.Point(0, 20);
			vertRuler.MajorInterval = 1;
			vertRuler.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Top;
			vertRuler.Orientation = enumOrientation.orVertical;
			vertRuler.ScaleMode = enumScaleMode.smInches;
			vertRuler.VerticalNumbers = false;
			vertRuler.Dpi = 200f;
			vertRuler.ForeColor = Color.Gray;
			vertRuler.Visible = false;

			Controls.Add(hScrollBar);
			Controls.Add(vScrollBar);

			Controls.Add(horzRuler);
			Controls.Add(vertRuler);

			SetGlobalScalingConstants();

			// Default clipping and editable areas. The editable area goes through its property so
			// the scaling is recomputed.
			ClippingArea = alignmentFeatures.ClippingArea_14_X_16;
			EditablePageArea = alignmentFeatures.EditablePageArea_14_X_16;
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Rulers show only when there is a background or at least one overlay.
			if(Background!=null || OverlaysCount >0)
			{
				horzRuler.Visible = true;
				vertRuler.Visible = true;
			}
			else
			{
				horzRuler.Visible = false;
				vertRuler.Visible = false;
				
			}

			ResizeScrollBars();

			//The above function as to be called before pan and tilt because it calculates the location		

			Pan = (hScrollBar.Value - (EditablePageArea.Width / 2 / zoom));
			Tilt = (vScrollBar.Value - (EditablePageArea.Height / 2 / zoom));

			DrawRenderToScreen(e.Graphics, true);
			
			// Rulers are redrawn after the Pan, Tilt and zoom changes made during this paint.
			horzRuler.Refresh();
			vertRuler.Refresh();
		}

		public class OverlaySelectedEventArgs : EventArgs
		{
			/// <summary>
			/// Carries the overlay that became selected.
			/// </summary>
			public OverlaySelectedEventArgs(Overlay selected)
			{
				Selected = selected;
			}
			public Overlay Selected { get; }
		}

		/// <summary>
		/// Handler signatures for the events this control raises; Pasted carries no arguments.
		/// </summary>
		public delegate void OverlaySelectedEventHandler(object sender, OverlaySelectedEventArgs e);
		public delegate void OverlayUnselectedEventHandler(object sender, EventArgs e);
		public delegate void ShortcutKeyDownEventHandler(object sender, KeyEventArgs e);
		public delegate void PastedEventHandler();
	}
}
