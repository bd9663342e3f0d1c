/*
 * A small fixed dialog that asks for one text value. OK and Cancel set DialogResult. Enter and Esc
 * trigger them through AcceptButton and CancelButton. After ShowDialog the caller reads the text
 * with ZwrocNumer.
 */
using System.Drawing;
using System.Windows.Forms;
using SelroTro.Ogolne;

namespace SelroTro.FormatkiOgolne
{
    /// <summary>
    /// Wpisanie numeru przewozowego (listu przewozowego przesyłki).
    /// </summary>
    public class FmNumerPrzewozowy : Form
    {
        private readonly TextBox edNumer = new TextBox { Name = "edNumer", Location = new Point(8, 28), Width = 284 };

        public FmNumerPrzewozowy()
        {
            Text = "Numer przewozowy";
            ClientSize = new Size(300, 95);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Button btOk = new Button { Name = "btOk", Text = "OK", Location = new Point(136, 62), DialogResult = DialogResult.OK };
            Button btAnuluj = new Button { Name = "btAnuluj", Text = ProfiResource.Anuluj, Location = new Point(217, 62), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Numer przewozowy", Location = new Point(8, 8), AutoSize = true }, edNumer, btOk, btAnuluj });
            AcceptButton = btOk;
            CancelButton = btAnuluj;
        }

        /// <summary>
        /// Leading and trailing whitespace is removed, so "  AB12 " returns "AB12" and a blank
        /// entry returns an empty string. Nothing here checks DialogResult, so the caller must do
        /// that first.
        /// </summary>
        public string ZwrocNumer()
        {
            return edNumer.Text.Trim();
        }
    }
}
