/*
 * Shows a modal picker of kontrahenci whose skrot, nazwa or NIP contains the typed text,
 * refreshing the list from the database on every edit. The constructor fills the list once and
 * preselects the given kontr_id; after the dialog closes with OK, ZwrocWybranegoKontrahenta hands
 * back the object of the selected row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;

namespace SelroTro.Kontrahenci
{
    /// <summary>
    /// Wybór kontrahenta z listy zawężanej wpisanym tekstem (skrót, nazwa lub NIP).
    /// </summary>
    public class FmWyborKontr : Form
    {
        private readonly TextBox edSzukaj = new TextBox { Name = "edSzukaj", Location = new Point(8, 8), Width = 384 };
        private readonly ListBox lbKontrahenci = new ListBox { Name = "lbKontrahenci", Location = new Point(8, 36), Size = new Size(384, 260), IntegralHeight = false, FormattingEnabled = true };
        private readonly Button btWybierz = new Button { Name = "btWybierz", Text = "Wybierz", Location = new Point(236, 304), DialogResult = DialogResult.OK };
        private readonly Button btAnuluj = new Button { Name = "btAnuluj", Text = ProfiResource.Anuluj, Location = new Point(317, 304), DialogResult = DialogResult.Cancel };

        public FmWyborKontr(int kontr_id)
        {
            Text = "Wybór kontrahenta";
            ClientSize = new Size(400, 335);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { edSzukaj, lbKontrahenci, btWybierz, btAnuluj });
            AcceptButton = btWybierz;
            CancelButton = btAnuluj;
            // Items are CLKontrahent objects and only their displayed text is built here, e.g.
            // skrot ABC and nazwa Alfa show as "ABC - Alfa".
            lbKontrahenci.Format += (s, e) => { CLKontrahent k = (CLKontrahent)e.ListItem; e.Value = k.Skrot + " - " + k.Nazwa; };
            // Double-click closes with OK only when a row is selected, matching the Wybierz
            // button, which Wczytaj disables on an empty list.
            lbKontrahenci.DoubleClick += (s, e) => { if (lbKontrahenci.SelectedItem != null) DialogResult = DialogResult.OK; };
            edSzukaj.TextChanged += (s, e) => Wczytaj();
            Wczytaj();
            // When kontr_id is not in the list, the first row chosen by Wczytaj stays selected.
            lbKontrahenci.SelectedItem = lbKontrahenci.Items.Cast<CLKontrahent>().FirstOrDefault(k => k.Kontr_id == kontr_id) ?? lbKontrahenci.SelectedItem;
        }

        private void Wczytaj()
        {
            // The typed text is wrapped in % and matched case-insensitively, so empty text lists
            // all kontrahenci with a non-null skrot, nazwa or nip, ordered by skrot.
            DataTable tabela = CLBaza.Zapytanie("SELECT * FROM kontrahenci WHERE skrot ILIKE @p0 OR nazwa ILIKE @p0 OR nip ILIKE @p0 ORDER BY skrot",
                                                "%" + edSzukaj.Text + "%");
            lbKontrahenci.Items.Clear();
            foreach (DataRow r in tabela.Rows) lbKontrahenci.Items.Add(new CLKontrahent(r));
            if (lbKontrahenci.Items.Count > 0) lbKontrahenci.SelectedIndex = 0;
            btWybierz.Enabled = lbKontrahenci.Items.Count > 0;
        }

        /// <summary>
        /// Returns null when nothing is selected.
        /// </summary>
        public CLKontrahent ZwrocWybranegoKontrahenta()
        {
            return (CLKontrahent)lbKontrahenci.SelectedItem;
        }
    }
}
