using System;
using System.Windows.Forms;

namespace AccuLine
{
    /// <summary>
    /// The application settings no other window edits: the size, in squares, of the chessboard the
    /// camera calibration looks for. OK keeps them.
    /// </summary>
    public partial class ApplicationSettings : Form
    {
        public ApplicationSettings()
        {
            InitializeComponent();
            NumericUpDownChessboardWidth.Value = Properties.Settings.Default.ChessboardWidth;
            NumericUpDownChessboardHeight.Value = Properties.Settings.Default.ChessboardHeight;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.ChessboardWidth = (int)NumericUpDownChessboardWidth.Value;
            Properties.Settings.Default.ChessboardHeight = (int)NumericUpDownChessboardHeight.Value;
            Properties.Settings.Default.Save();
        }
    }
}
