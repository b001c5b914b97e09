/*
 * Help dialog built entirely by InitializeComponent; its only behaviour is closing when the close
 * button is clicked.
 */
using System;
using System.Windows.Forms;
namespace AccuLine
{
    public partial class CreateTemplateHelp : Form
    {
        public CreateTemplateHelp()
        {
            this.InitializeComponent();
        }

        void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
