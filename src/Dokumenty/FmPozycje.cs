/*
 * Builds a window that shows one document: a header line and a grid of its item lines. The
 * constructor does all the work. The label joins the passed document's Numer, Data, Kontrahent and
 * Wartosc. The grid is bound to a query on pozycje_dokumentow for that document, and the tryb
 * argument decides whether the grid can be edited.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;

namespace SelroTro.Dokumenty
{
    /// <summary>
    /// Here this class only holds TrybDokumentow, and the one value shown, Podglad, makes
    /// FmPozycje's grid read-only.
    /// </summary>
    public class FmDokumenty
    {
        public enum TrybDokumentow { Podglad }
    }

    /// <summary>
    /// Nagłówek i pozycje dokumentu; w trybie Podglad tylko do odczytu.
    /// </summary>
    public class FmPozycje : Form
    {
        public FmPozycje(CLDokumentBase dokument, FmDokumenty.TrybDokumentow tryb, bool p1, bool p2, bool p3, bool p4)
        {
            Text = "Pozycje dokumentu " + dokument.Numer;
            ClientSize = new Size(600, 350);
            StartPosition = FormStartPosition.CenterParent;
            Label lbNaglowek = new Label
            {
                Name = "lbNaglowek", Location = new Point(8, 8), AutoSize = true,
                Text = dokument.Numer + "   " + dokument.Data.ToShortDateString() + "   " + dokument.Kontrahent + "   " + dokument.Wartosc.ToString("### ### ##0.00")
            };
            // The SQL aliases become the grid's column headers, so renaming an alias renames the
            // column. The document's Dok_id is passed with the query for the @p0 placeholder, and
            // poz_id fixes the row order.
            DataGridView dgPozycje = new DataGridView
            {
                Name = "dgPozycje", Location = new Point(8, 32), Size = new Size(584, 310), ReadOnly = tryb == FmDokumenty.TrybDokumentow.Podglad,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                DataSource = CLBaza.Zapytanie("SELECT towar AS \"Towar\", ilosc AS \"Ilość\", cena AS \"Cena\", wartosc AS \"Wartość\" " +
                                              "FROM pozycje_dokumentow WHERE dok_id = @p0 ORDER BY poz_id", dokument.Dok_id)
            };
            Controls.AddRange(new Control[] { lbNaglowek, dgPozycje });
        }
    }
}
