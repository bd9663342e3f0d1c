/*
 * Tests smaller actions of the settlements module: setting a carrier number on checked documents,
 * opening document positions subject to a right, copying supplier invoice numbers, and starting
 * the module from command-line arguments. Each test builds its own rows through the base class
 * helpers, opens the module and calls handlers by reflection. It then checks both the database and
 * the list.
 */
using System.Linq;
using System.Windows.Forms;
using SelroTro.Dokumenty;
using SelroTro.Komponenty.TreeList;
using SelroTro.Ogolne;
using Xunit;

namespace SelroTro.Rozliczenia.Tests
{
    public class InneTests : TestBazy
    {

        [Fact]
        public void NumerPrzewozowyDlaZaznaczonychZostajePoOdswiezeniu()
        {
            int k = Kontrahent("ALFA");
            // Three documents of kind P with payment method 4, due 1, 2 and 3 days ahead, listed
            // on tab 4.
            int a = Dokument(k, "P/1", 10, 1, rodzaj: 'P', sposob: 4);
            int b = Dokument(k, "P/2", 10, 2, rodzaj: 'P', sposob: 4);
            int c = Dokument(k, "P/3", 10, 3, rodzaj: 'P', sposob: 4);
            FmRozliczenia f = OtworzModul();
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 4;
            WybierzKontrahenta(f, "ALFA");
            // Only a and c are checked and b is left out, so the action must act on checked items
            // only.
            foreach (ContainerListViewItem item in Lista(f).Items.Where(i => i.Id != b)) item.CheckBoxState = CheckState.Checked;
            ZOdpowiedziami(() => Kliknij(f, "cmiNumerPrzewozowy_Click"), okno =>
            {
                okno.Controls.Find("edNumer", true)[0].Text = "LP123";
                okno.AcceptButton.PerformClick();
            });
            // b must hold an empty string, not null, for the cast and comparison to pass.
            Assert.Equal(new[] { "LP123", "", "LP123" }, new[] { a, b, c }.Select(id => (string)CLBaza.Skalar("SELECT numer_przewozowy FROM rozliczenia WHERE wierz_id = @p0", id)));

            // Switching away and back reloads tab 4, which shows that the numbers come from the
            // database and that the carrier number column is visible.
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 0;
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 4;
            Assert.True(Lista(f).Columns[1].Visible);
            Assert.Equal(new[] { "LP123", "", "LP123" }, Lista(f).Items.OrderBy(i => i.Id).Select(i => i.SubItems[1].Text));

            // The constraint makes saving 'ZLY' fail in the database, so the error path can be
            // tested.
            CLBaza.Wykonaj("ALTER TABLE rozliczenia ADD CHECK (numer_przewozowy <> 'ZLY')");
            // This time b is only selected, not checked.
            Lista(f).Items.First(i => i.Id == b).ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "cmiNumerPrzewozowy_Click"), okno =>
            {
                okno.Controls.Find("edNumer", true)[0].Text = "ZLY";
                okno.AcceptButton.PerformClick();
            }, Odpowiedz(DialogResult.OK));
            // The failed update must produce exactly one message, with text 702.
            Assert.Equal(new CLKomunikaty().ZwrocTekst(702), Komunikaty.Single());
        }

        [Fact]
        public void PozycjeDokumentuZPrawemDoRodzaju()
        {
            int k = Kontrahent("ALFA");
            // A document with two positions whose values add up to its total: 12.30 + 24.60 =
            // 36.90.
            int dok = Sql("INSERT INTO dokumenty (rodzaj, numer, data, kontr_id, wartosc) VALUES ('F', 'FV/1', current_date, @p0, 36.90) RETURNING dok_id", k);
            CLBaza.Wykonaj("INSERT INTO pozycje_dokumentow (dok_id, towar, ilosc, cena, wartosc) VALUES (@p0, 'Śruba', 10, 1.23, 12.30), (@p0, 'Nakrętka', 20, 1.23, 24.60)", dok);
            // Links the settlement row made by Dokument to that document, so its positions can be
            // opened.
            CLBaza.Wykonaj("UPDATE rozliczenia SET doksp_id = @p1 WHERE wierz_id = @p0", Dokument(k, "FV/1", 36.90m), dok);
            FmRozliczenia f = OtworzModul();
            Lista(f).Items[0].ZaznaczItem();
            Kliknij(f, "clvRozliczenia_DoubleClick");
            // The positions window is not modal, so it is found among the open forms instead of
            // through ZOdpowiedziami.
            FmPozycje pozycje = Application.OpenForms.OfType<FmPozycje>().Single();
            DataGridView siatka = (DataGridView)pozycje.Controls.Find("dgPozycje", true)[0];
            Assert.True(siatka.ReadOnly);
            // Quantities are shown with three decimals, prices and values with two.
            Assert.Equal(new[] { "Śruba 10.000 1.23 12.30", "Nakrętka 20.000 1.23 24.60" },
                         siatka.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))));
            Assert.StartsWith("FV/1", pozycje.Controls.Find("lbNaglowek", true)[0].Text);
            pozycje.Close();

            // After the FAP right is removed, the menu action must refuse with a message and open
            // no window.
            CLBaza.Wykonaj("DELETE FROM prawa WHERE kod = 'FAP'");
            ZOdpowiedziami(() => Kliknij(f, "cmiPozycje_Click"), Odpowiedz(DialogResult.OK));
            Assert.Equal("Brak uprawnień do wykonania tej operacji.", Komunikaty.Single());
            Assert.Empty(Application.OpenForms.OfType<FmPozycje>());
        }

        [Fact]
        public void KopiujNumeryFakturDostawcyZListySplat()
        {
            int k = Kontrahent("ALFA");
            // Dokument stores 'D-' plus the number as the supplier invoice number, and that is
            // what gets copied.
            Dokument(k, "Z1", 10, 1, rodzaj: 'Z', rodzajDok: "D");
            Dokument(k, "Z2", 10, 2, rodzaj: 'Z', rodzajDok: "D");
            FmRozliczenia f = OtworzModul();
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 1;
            WybierzKontrahenta(f, "ALFA");
            Kliknij(f, "btWszystkie_Click");
            Kliknij(f, "btKopiujNumery_Click");
            // Each number is followed by a newline, the last one too.
            Assert.Equal("D-Z1" + System.Environment.NewLine + "D-Z2" + System.Environment.NewLine, Clipboard.GetText());
        }

        [Fact]
        public void StartZKontrahentemIParametremOtwieraDokument()
        {
            int k = Kontrahent("ALFA");
            Dokument(k, "FV/1", 10, 1);
            Dokument(k, "FV/2", 10, 2);
            // FV/3 is marked as partly paid, 5 of its 10.
            CLBaza.Wykonaj("UPDATE rozliczenia SET splacona = 'C', splacona_kwota = 5 WHERE wierz_id = @p0", Dokument(k, "FV/3", 10, 3));
            // The second argument names FV/2, which must become the selected item.
            FmRozliczenia f = Program.UtworzModul(new[] { k.ToString(), "D|F|FV/2" });
            Assert.Equal(k, f.KontrId);
            Assert.Equal("Rozliczenia - ALFA", f.Text);
            Assert.Equal("FV/2", Lista(f).SelectedItems.Single().Text);

            // Opening on a partly paid document switches the filters so that FV/3 is the only item
            // listed.
            f = Program.UtworzModul(new[] { k.ToString(), "D|F|FV/3" });
            Assert.True(Pole<RadioButton>(f, "rbSplacone").Checked);
            Assert.True(Pole<CheckBox>(f, "cbSplaconeCzesciowe").Checked);
            Assert.Equal(new[] { "FV/3" }, Lista(f).Items.Select(i => i.Text));
        }

        [Fact]
        public void StartZParametremFPokazujeWszystkieFilie()
        {
            int k = Kontrahent("ALFA");
            Dokument(k, "FV/1", 10, 1);
            // O/1 belongs to a new branch created inline, while FV/1 stays in branch 1.
            Dokument(k, "O/1", 10, 2, filia: Sql("INSERT INTO filie (skrot, nazwa) VALUES ('ODDZIAL', 'Oddział') RETURNING filia_id"));
            // The f argument turns on the branch context button, so documents of both branches are
            // listed.
            FmRozliczenia f = Program.UtworzModul(new[] { k.ToString(), "f" });
            Assert.True(Pole<ToolStripButton>(f, "btKontekstFilii").Checked);
            Assert.Equal(new[] { "FV/1", "O/1" }, Lista(f).Items.Select(i => i.Text).OrderBy(t => t));
        }
    }
}
