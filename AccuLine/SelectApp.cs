/*
 * Lets the user pick one of four applications, or none, with radio buttons, and exposes the choice
 * through SelectedApp when OK is clicked. Callers can disable individual choices through the
 * EnabledRb methods before showing the form. OK is enabled only while some radio button is
 * checked, and this is rechecked on every paint and every CheckedChanged event. If the form is
 * closed any other way, SelectedApp keeps its previous value, which is None on a new form.
 */
using System;
using System.Windows.Forms;


namespace AccuLine
{
    public partial class SelectApp : Form
    {
        /// <summary>
        /// アプリケーションインデックス
        /// </summary>
        public enum AppIndex
        {
            AccuLineGTX4,
            AccuLineGT3,
            AS300X,
            AS300,
            None
        };

        /// <summary>
        /// 選択したアプリケーション
        /// </summary>
        public AppIndex SelectedApp = AppIndex.None;

        public SelectApp()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Disabling a choice does not clear its Checked state, so a disabled button that is
        /// already checked is still reported by OK.
        /// </summary>
        public void EnabledRbAccuLineGTX4(bool b)
        {
            RadioButtonAccuLineGTX4.Enabled = b;
        }
        public void EnabledRbAccuLineGT3(bool b)
        {
            RadioButtonAccuLineGT3.Enabled = b;
        }
        public void EnabledRbAS300X(bool b)
        {
            RadioButtonAS300X.Enabled = b;
        }
        public void EnabledRbAS300(bool b)
        {
            RadioButtonAS300.Enabled = b;
        }

        void ButtonOK_Click(object sender, EventArgs e)
        {
            // Maps the first checked button to its enum value; the else branch covers
            // RadioButtonNone as well as the case where no button is checked.
            if (this.RadioButtonAccuLineGTX4.Checked) SelectedApp = AppIndex.AccuLineGTX4;
            else if (this.RadioButtonAccuLineGT3.Checked) SelectedApp = AppIndex.AccuLineGT3;
            else if (this.RadioButtonAS300X.Checked) SelectedApp = AppIndex.AS300X;
            else if (this.RadioButtonAS300.Checked) SelectedApp = AppIndex.AS300;
            else SelectedApp = AppIndex.None;

            // SelectedApp is assigned before Close, so its value is already final once the form
            // has closed.
            Close();
        }

        /// <summary>
        /// Running the check on paint sets OK's state as soon as the form first appears, before any
        /// CheckedChanged event has fired.
        /// </summary>
        private void SelectApp_Paint(object sender, PaintEventArgs e)
        {
            this.CheckRadioButton();
        }

        private void RadioButtonAccuLineGTX4_CheckedChanged(object sender, EventArgs e)
        {
            CheckRadioButton();
        }

        private void RadioButtonAccuLineGT3_CheckedChanged(object sender, EventArgs e)
        {
            CheckRadioButton();
        }

        private void RadioButtonAS300X_CheckedChanged(object sender, EventArgs e)
        {
            CheckRadioButton();
        }

        private void RadioButtonAS300_CheckedChanged(object sender, EventArgs e)
        {
            CheckRadioButton();
        }

        /// <summary>
        /// Checking RadioButtonNone counts as a valid choice, so it enables OK just as the four
        /// application buttons do.
        /// </summary>
        private void RadioButtonNone_CheckedChanged(object sender, EventArgs e)
        {
            CheckRadioButton();
        }

        /// <summary>
        /// Enables OK exactly when at least one of the five radio buttons is checked, and disables
        /// it otherwise.
        /// </summary>
        private void CheckRadioButton()
        {
            if (this.RadioButtonAccuLineGT3.Checked ||
                this.RadioButtonAccuLineGTX4.Checked ||
                this.RadioButtonAS300.Checked ||
                this.RadioButtonAS300X.Checked ||
                this.RadioButtonNone.Checked)
            {
                this.ButtonOK.Enabled = true;
            }
            else
            {
                this.ButtonOK.Enabled = false;
            }
        }
    }
}
