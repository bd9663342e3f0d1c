/*
 * Shows a fixed-size dialog with four buttons and no window control box, so a button click is the
 * only way out. Each handler stores a code string in NieUwzgledniane and then reports OK, so a
 * caller that opened the form with ShowDialog reads the field once it returns.
 */
using System;
using System.Windows.Forms;

namespace SelroTro.Rozliczenia
{
    public partial class FmUwzglednienieKorekt : Form
    {
        /// <summary>
        /// Holds one of four values: empty for all, "T", "K", or both joined as "K|T". It starts
        /// empty, so the all-corrections choice is the default.
        /// </summary>
        public string NieUwzgledniane = string.Empty;

        public FmUwzglednienieKorekt()
        {
            InitializeComponent();
            this.CenterToScreen();
        }

        private void btWszystkie_Click(object sender, EventArgs e)
        {
            NieUwzgledniane = "";
            ReturnDialog();
        }

        private void btKorFaktur_Click(object sender, EventArgs e)
        {
            NieUwzgledniane = "T";
            ReturnDialog();
        }

        private void btKorParagonow_Click(object sender, EventArgs e)
        {
            NieUwzgledniane = "K";
            ReturnDialog();
        }

        private void btBezKorekt_Click(object sender, EventArgs e)
        {
            NieUwzgledniane = "K|T";
            ReturnDialog();
        }

        private void ReturnDialog()
        {
            // On a form shown with ShowDialog, setting DialogResult closes it without an explicit
            // Close call.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
