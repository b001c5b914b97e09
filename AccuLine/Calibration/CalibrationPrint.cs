using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelvaLix.Types;
using SelvaLix.Code;
using SelvaLix.Printers;
using AccuLine.Properties;

namespace AccuLine.Calibration
{
    /// <summary>
    /// Wizard user control 1.
    /// </summary>
    public partial class CalibrationPrint : UserControl
    {
        #region Fields

        /// <summary>
        /// Each check field starts at -1 and is overwritten by CheckStatus each time the control is
        /// shown. A value below ErrorCode.OK is treated as that module being unavailable.
        /// </summary>
        GTPrinters gtPrinters = GTPrinters.GetInstance();

        /// <summary>
        /// Determines if there are any GT3 Printers.
        /// </summary>
        int checkGT3 = -1;

        /// <summary>
        /// Determines if there are any GTX4 Printers.
        /// </summary>
        int checkGTX4 = -1;

        /// <summary>
        /// Determines if there are any GTXpro Printers.
        /// </summary>
        int checkGTXPro = -1;

        /// <summary>
        /// Determines if there are any GTX6 Printers.
        /// </summary>
        int checkGTX6 = -1;

        /// <summary>
        /// Determines if there are any GTX6SP Printers.
        /// </summary>
        int checkGTX6SP = -1;

        /// <summary>
        /// This is set only when a real entry is chosen, and it is used to reselect that entry
        /// after a search. While it is null, no entry matches and the selection falls back to index
        /// 0.
        /// </summary>
        string currentName;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationPrint"/> class.
        /// </summary>
        public CalibrationPrint()
        {
            InitializeComponent();

            // DrawItem is raised only in an owner-draw mode. With the fixed mode, every row uses
            // the ItemHeight of 18.
            this.ComboBoxPrinters.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBoxPrinters.ItemHeight = 18;
            this.ComboBoxPrinters.DrawItem += ComboBoxPrinters_DrawItem;

            PictureBoxPrinter.Image = Resources.img_calibrationprint_gtx4;
        }

        /// <summary>
        /// Handles the Click event of the ButtonNext Button.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void ButtonNext_Click(object sender, EventArgs e)
        {
            PrinterCalibration.printCtrl.Visible = false;
            PrinterCalibration.printCtrl.Enabled = false;
            PrinterCalibration.setupCtrl.Visible = true;
            PrinterCalibration.setupCtrl.Enabled = true;
        }

        /// <summary>
        /// Event handler for the CalibrationPrint_Load.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        void CalibrationPrint_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the ButtonPrint Button.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            // The button is disabled before the blocking print call so repeat clicks cannot start
            // a second print.
            ButtonPrint.Enabled = false;
            // An entry with empty text, such as the blank placeholder inserted when no printer is
            // found, takes the else branch.
            if (!string.IsNullOrEmpty(ComboBoxPrinters.SelectedItem.ToString())) 
            {
                int status;
                ErrorCode errorChk;

                // The model check runs only for GTXpro printers. Other types go straight to
                // printing.
                if (GTPrinters.GetCurPrinter().Type == PrinterType.GTXpro) 
                {
                    errorChk = (ErrorCode)(GTXproManager.ModelCheck(GTPrinters.GetCurPrinter().Name));

                    // NEED_DOWNLOAD is not a failure here, so printing continues.
                    if (errorChk != ErrorCode.OK && errorChk != ErrorCode.NEED_DOWNLOAD) 
                    {
                        string errorMsg;

                        switch (errorChk) 
                        {
                            case ErrorCode.ERR_PRINTER_NOT_FOUND:
                                errorMsg = Resources.ErrPrinterNotFound;
                                break;

                            case ErrorCode.ERR_UNSUPPORTED:
                                errorMsg = Resources.ErrUnsupported;
                                break;

                            default:
                                errorMsg = Resources.ErrInternalApp;
                                break;
                        } /* switch */

                        MessageBox.Show(errorMsg);
                        Common.LogWarning(errorMsg);
                        // This early return must re-enable the button itself, because it skips the
                        // code at the end of the method.
                        ButtonPrint.Enabled = true;
                        return;
                    } /* if */
                }

                status = GTPrinters.GetGTManager().PrintChessboard(ComboBoxPrinters.SelectedItem.ToString());

                // Any status below OK counts as a failure. Statuses of OK and above are logged as
                // sent.
                if (status < (int)ErrorCode.OK) 
                {
                    Common.LogWarning("Failed to send chessboard file to " + ComboBoxPrinters.SelectedItem.ToString() + "(A: " + status.ToString() + ")");

                    if (status == (int)ErrorCode.ERR_NOT_CHESSFILE) 
                    {
                        MessageBox.Show(Resources.ErrNotChessFile);
                    } 
                    else 
                    {
                        MessageBox.Show(Resources.ErrFailedToSend);
                    }
                } 
                else 
                {
                    Common.LogEvent("Send chessboard file to " + ComboBoxPrinters.SelectedItem.ToString());
                }
            } 
            else 
            {
                Common.LogWarning(Resources.ErrSelectPrinter);
                MessageBox.Show(Resources.ErrSelectPrinter);
            }
            // Clicks queued during the print are processed here while the button is still
            // disabled, so they are dropped rather than starting another print.
            Application.DoEvents();
            ButtonPrint.Enabled = true;
        }

        /// <summary>
        /// Handles the VisibleChanged event of the CalibrationPrint control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CalibrationPrint_VisibleChanged(object sender, EventArgs e) 
        {
            // VisibleChanged also fires when the control is hidden. The modules are probed again
            // only when it is shown.
            if (this.Visible) 
            {
                // Check which printer module are supported
                this.checkGT3 = SelvaLix.Printers.GT3.GTApi.CheckStatus();
                this.checkGTX4 = SelvaLix.Printers.GTX4.GTApi.CheckStatus();
                this.checkGTXPro = SelvaLix.Printers.GTXpro.GTApi.CheckStatus();
                this.checkGTX6 = SelvaLix.Printers.GTX6.GTApi.CheckStatus();
                this.checkGTX6SP = SelvaLix.Printers.GTX6SP.GTApi.CheckStatus();

                // Print is disabled only while no module answers, and enabled again on a later
                // show when one does.
                if (this.checkGT3 < (int)ErrorCode.OK &&
                    this.checkGTX4 < (int)ErrorCode.OK &&
                    this.checkGTXPro < (int)ErrorCode.OK &&
                    this.checkGTX6 < (int)ErrorCode.OK &&
                    this.checkGTX6SP < (int)ErrorCode.OK)
                {
                    ButtonPrint.Enabled = false;
                }
                else
                {
                    ButtonPrint.Enabled = true;
                }

                // This must run after the checks above, because the printer list is built from
                // those results.
                UpdatePrinters();

                int index = 0;

                if (ComboBoxPrinters.Items.Count <= 1)
                {
                    // The blank entry takes index 0 so the default selection is not the search
                    // entry. Selecting the search entry would trigger a new search.
                    ComboBoxPrinters.Items.Insert(index, new Printer("", PrinterType.None));
                }

                // Set selected index to current printer
                bool editPage = false;
                for (int i = 0; i < ComboBoxPrinters.Items.Count; i++)
                {
                    Printer printer = (Printer)ComboBoxPrinters.Items[i];
                    // Entries are matched to the current printer by Name. With no match, the first
                    // entry is selected.
                    if (printer.Name == GTPrinters.GetCurPrinter().Name)
                    {
                        ComboBoxPrinters.SelectedIndex = i;
                        editPage = true;
                        break;
                    }
                }

                if (!editPage)
                {
                    ComboBoxPrinters.SelectedIndex = 0;
                }
            }
        }


        /// <summary>
        /// Draw the item with DrawMode.OwnerDrawFixed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxPrinters_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            ComboBox combobox = (ComboBox)sender;
            // Index is -1 when the edit area is drawn with no item selected.
            string text = (e.Index > -1) ? combobox.Items[e.Index].ToString() : combobox.Text;

            System.Drawing.Bitmap refresh = Properties.Resources.ic_refresh_small;
            // The icon is centred vertically, for example an 18-pixel row with a 16-pixel icon
            // gives an offset of 1.
            int centrY = (e.Bounds.Height / 2) - (refresh.Height / 2);
            if (text == "Search")
            {
                Brush brush = Brushes.Black;
                e.Graphics.DrawImage(refresh, new Rectangle(e.Bounds.X + 3, e.Bounds.Y + centrY, refresh.Width, refresh.Height));  // the two last one are width and height
                // The label starts after the icon so the two do not overlap.
                e.Graphics.DrawString(Properties.Resources.SearchPrinters, combobox.Font, brush, e.Bounds.X + 3 + refresh.Width, e.Bounds.Y);
            }
            else
            {
                Brush brush = new SolidBrush(combobox.ForeColor);
                e.Graphics.DrawString(text, combobox.Font, brush, e.Bounds.X + 3, e.Bounds.Y);
                brush.Dispose();
            }
            // The resource getter makes a new bitmap on each call.
            refresh.Dispose();
        }

        /// <summary>
        /// Retrieves the printers from its respective SDK through GTPrinters.
        /// </summary>
        private void UpdatePrinters()
        {
            List<Printer> listPrinters = GTPrinters.GetPrinters(checkGT3, checkGTX4, checkGTXPro, checkGTX6, checkGTX6SP);

            // The list is cleared before refilling so repeated searches do not add duplicate
            // entries.
            ComboBoxPrinters.Items.Clear();
            listPrinters.ForEach(p => ComboBoxPrinters.Items.Add(p));

            // A count of one or less is treated as no printer found, and Next stays disabled.
            if (ComboBoxPrinters.Items.Count <= 1)
            {
                Common.LogError(-1003, Resources.ErrPrinterNotFound);
                ButtonNext.Enabled = false;
            }
            else
            {
                ButtonNext.Enabled = true;
            }
        }

        /// <summary>
        /// Selected value changed	
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxPrinters_SelectedValueChanged(object sender, EventArgs e)
        {
            // A search reuses the module results from the last time the control was shown; it does
            // not probe the modules again.
            if (ComboBoxPrinters.SelectedItem.ToString() == "Search")
            {
                UpdatePrinters();
                int index = 0;
                if (ComboBoxPrinters.Items.Count <= 1)
                {
                    ComboBoxPrinters.Items.Insert(index, new Printer("", PrinterType.None));
                    ComboBoxPrinters.SelectedIndex = 0;
                }
                else
                {
                    bool found = false;
                    // The loop stops before the last entry, so a restored selection never lands on
                    // it.
                    for (int i = 0; i < (ComboBoxPrinters.Items.Count - 1); ++i)
                    {
                        if (ComboBoxPrinters.Items[i].ToString() == currentName)
                        {
                            ComboBoxPrinters.SelectedIndex = i;
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        ComboBoxPrinters.SelectedIndex = 0;
                    }

                    // The list is opened so the refreshed printers are shown at once.
                    ComboBoxPrinters.DroppedDown = true;
                }

            }
            else
            {
                // The current printer must be set before its name is read back and saved to the
                // settings.
                GTPrinters.SetCurPrinter((Printer)ComboBoxPrinters.SelectedItem);

                currentName = GTPrinters.GetCurPrinter().Name;
                PropertiesEdit.SetCurrentPrinter(GTPrinters.GetCurPrinter());
                Settings.Default.Save();
            }

            this.CalFormToTop();
        }

        /// <summary>
        /// To block printers list when search on
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxPrinters_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing in a drop-down list would change the selection, which would start a search or
            // switch the current printer.
            e.Handled = true;
        }

        #region Printers & Print

        /// <summary>
        /// Delegate for the event FormCalibration
        /// </summary>
        public delegate void CalFormToTopEventHandler();

        /// <summary>
        /// Event for CalFormToTopEventHandler
        /// </summary>
        public event CalFormToTopEventHandler CalFormToTop;
        #endregion
    }
}
