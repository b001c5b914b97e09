using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelvaLix.Code;
using System.Drawing;
using LorreRel;
using AccuLine.Properties;
using DradaBex;
using ASUndoManagement.Types.UndoActions;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using AccuLineApi;
using SelvaLix.Types;
using SelvaLix.Types.Interfaces;
using System.Threading;
using System.Security.Principal;
using System.Security.AccessControl;


namespace AccuLine
{
    public partial class FormMain : Form
    {
        #region field
        private delegate void SetTrackBarValueCallback(int value);
        private delegate void ThreadSafeCallback();
        #endregion

        #region SnapAlign
        /// <summary>
        /// Runs the snapshot and the automatic template fit off the UI thread, so every control
        /// access goes through Invoke. The controls disabled at the start are re-enabled at the end
        /// on every path, and isBusy is cleared last.
        /// </summary>
        private void autoSnapshotAlignment()
        {
            Overlay newOverlay = null;

            this.Invoke(new MethodInvoker(delegate()
            {
                this.MenuStripMain.Enabled = false;
                this.CustomPanelTop.Enabled = false;
                this.CustomPanelLeft.Enabled = false;
                this.CustomPanelProperty.Enabled = false;
                this.GTAlignmentArea.Enabled = false;
                this.CustomPanelWaiting.Visible = true;
            }));

            ErrorDetailes errObj;
            errObj = OnTakeSnapshot(false, false,null);
            // The fit only runs when the snapshot succeeded, auto layout is on, and the chosen
            // template is neither the OFF entry nor the create entry.
            if (errObj.code >= 0 &&
                Settings.Default.AutoLayoutMode &&
                curTemplate.ToString() != Resources.ComboBoxTemplateOFF && 
                curTemplate.ToString() != Resources.ComboBoxTemplateCreate)
            {
                // The overlay image is cloned into a 24bpp RGB copy, so the fitting task works on
                // its own bitmap in a fixed pixel format.
                Bitmap snapshot = (Bitmap)this.GTAlignmentArea.Background.OverlayImage;

                Rectangle cloneRect = new Rectangle(0, 0, GTAlignmentArea.Background.OverlayImage.Width,
                                                          GTAlignmentArea.Background.OverlayImage.Height);
                System.Drawing.Imaging.PixelFormat format = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                snapshot = snapshot.Clone(cloneRect, format);
                Bitmap template = curTemplate.template;

                int offsetX = 0;
                int offsetY = 0;
                double angle = 0;


                // The wait is bounded to 120000 ms (two minutes). When the token fires, Wait
                // throws OperationCanceledException and the error becomes -2029.
                var cancelTokenSrc = new CancellationTokenSource();
                cancelTokenSrc.CancelAfter(120000);
                Task<int> t = Task.Factory.StartNew(() =>
                {
                    StringBuilder comment = new StringBuilder();
                    int code = this.alignmentMat.SetAutoAlignedOverlay
                    (
                        snapshot, template, ref offsetX, ref offsetY, ref angle, ref comment
                    );
                    // A negative code from the fit is logged with the matcher's comment text and
                    // handed back; the waiting thread reports it as -2030. offsetX, offsetY and
                    // angle are then left unused.
                    if (code < 0)
                    {
                        Common.LogError(-2030, comment.ToString());
                    }
                    // The task owns the copy, so it is released once the fit is over.
                    snapshot.Dispose();
                    return code;
                }, cancelTokenSrc.Token);

                try
                {
                    // Wait(token) only stops this thread from waiting. The task body never checks
                    // the token, so SetAutoAlignedOverlay may keep running after a timeout.
                    t.Wait(cancelTokenSrc.Token);
                    // Only a fit that ends within the wait sets the error, so one that finishes
                    // after a timeout leaves this run's result and the next run alone.
                    if (t.Result < 0)
                    {
                        errObj.SetError(-2030, null);
                    }
                }
                catch (OperationCanceledException)
                {
                    errObj.SetError(-2029, null);
                    cancelTokenSrc.Cancel();
                }
                catch (AggregateException ex)
                {
                    // The fit threw inside the task: reported as a failed fit.
                    Common.LogError(-2030, ex);
                    errObj.SetError(-2030, null);
                }
                cancelTokenSrc.Dispose();


                if (errObj.code >= 0)
                {
                    Common.progressManager.ReportProgress(140, false);
                    // The template overlay is cloned and given a new id, so the placed copy is a
                    // separate overlay from the template's own.
                    newOverlay = (Overlay)curTemplate.image.Clone();
                    newOverlay.NewId();

                    // The template's relative offset is kept to the overlay's centre less the
                    // platen's centre offset; that offset is put back before the turn by -angle
                    // degrees, converted to radians, and taken off after it, so the image turns
                    // about the template's corner as the garment did. With an angle of 0 the center
                    // becomes offset plus relative plus the page area origin.
                    PointF platenOffset = new PointF(GTAlignmentArea.PlatenCenterOffset(GTAlignmentArea.Platen).X * 200f, GTAlignmentArea.PlatenCenterOffset(GTAlignmentArea.Platen).Y * 200f);
                    PointF point = Common.RotatePoint(new PointF(curTemplate.relative.X + platenOffset.X, curTemplate.relative.Y + platenOffset.Y),
                                                                        Common.GetAngleRadiansFromAngleDegrees(-angle));
                    newOverlay.Angle = newOverlay.Angle + (float)angle;

                    float newX = offsetX + point.X - platenOffset.X + GTAlignmentArea.EditablePageArea.X;
                    float newY = offsetY + point.Y - platenOffset.Y + GTAlignmentArea.EditablePageArea.Y;
                    newOverlay.CenterPoint = new PointF(newX, newY);
                }
            }

            this.Invoke(new MethodInvoker(delegate()
            {
                if (errObj.code < 0)
                {
                    this.ShowErrorMessage(errObj);

                    // On a timeout the buttons still move to the after-scan state, because the
                    // snapshot itself was taken. On other errors they are left as they are.
                    if (errObj.code == -2029)
                    {
                        SetButtonsForAfterScan();
                    }
                }
                else
                {
                    this.SetButtonsForAfterScan();
                }

                if (newOverlay != null)
                {
                    // The previous selection is kept in the undo action, so undoing the add can
                    // restore it.
                    Overlay oldSelectedOverlay = GTAlignmentArea.SelectedOverlay;
                    GTAlignmentArea.AddOverlay(newOverlay);
                    GTAlignmentArea.SelectOverlay(newOverlay);
                    SetButtonsForAddedOverlayWithAlignmentMat();
                    this.SetButtonsForAfterSelectClick();

                    AddOverlayUndoAction addOverlayUndoAction = new AddOverlayUndoAction(newOverlay, oldSelectedOverlay, GTAlignmentArea, newOverlay.ID);
                    // Redo re-applies the alignment-mat button state in the same way as the first
                    // add.
                    addOverlayUndoAction.AddOverlayUndoActionRedo += new AddOverlayUndoAction.AddOverlayUndoActionRedoEventHandler(this.SetButtonsForAddedOverlayWithAlignmentMat);
                    this.saveState(addOverlayUndoAction);
                }

                this.MenuStripMain.Enabled = true;
                this.CustomPanelTop.Enabled = true;
                this.CustomPanelLeft.Enabled = true;
                this.CustomPanelProperty.Enabled = true;
                this.GTAlignmentArea.Enabled = true;
                this.CustomPanelWaiting.Visible = false;
                // Without calibration, snapshots stay disabled even after the controls are
                // re-enabled.
                if (!calibrated)
                {
                    SetTakeSnapshotEnabled(false);
                }
                this.GTAlignmentArea.Invalidate();
                this.GTAlignmentArea.GetFocus();
            }));


            
            this.isBusy = false;
        }
        #endregion
    }
}
