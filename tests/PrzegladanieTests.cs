/*
 * Tests browsing on the settlements form: paging the main list 100 rows at a time from the
 * keyboard, sorting by clicking columns, a typed filter that is applied when a timer ticks, a
 * date-range filter, the view switches, expanding a document into its payments, and which tabs
 * appear for the user's rights. Each test creates rows through the base-class helpers and then
 * opens the module. It calls the form's private handlers by name and checks the first column of
 * the loaded rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelroTro.Komponenty.TreeList;
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;
using Xunit;

namespace SelroTro.Rozliczenia.Tests
{
    public class PrzegladanieTests : TestBazy
    {

        /// <summary>
        /// Reads only the rows loaded into the list, so after a page change it shows the current
        /// page, not everything in the database.
        /// </summary>
        private static string[] Numery(FmRozliczenia f) { return Lista(f).Items.Select(i => i.SubItems[0].Text).ToArray(); }

        /// <summary>
        /// Calls the list's protected OnKeyDown through Wywolaj, so the paging logic runs without
        /// real focus or keyboard input.
        /// </summary>
        private static void Klawisz(ContainerListView lista, Keys klawisz) { Wywolaj(lista, "OnKeyDown", new KeyEventArgs(klawisz)); }

        /// <summary>
        /// The fourth argument rises with the number: FV/001 gets -59 and FV/130 gets 70. Later
        /// assertions rely on this so that the default order matches the numbering order.
        /// </summary>
        private static void Dokumenty(int ile)
        {
            int k = Kontrahent("KOWALSKI");
            for (int i = 1; i <= ile; i++) Dokument(k, "FV/" + i.ToString("000"), 100 + i, i - 60);
        }

        [Fact]
        public void StronyListyDoczytujaSieKlawiszami()
        {
            // 130 rows are more than one 100-row page, which leaves a 30-row remainder for the
            // next fetch.
            Dokumenty(130);
            FmRozliczenia f = OtworzModul();
            ContainerListView lista = Lista(f);
            Assert.Equal(100, lista.Items.Count);
            Assert.Equal("FV/001", Numery(f).First());

            // Pressing Down on the last visible row loads the next page and appends it, giving 130
            // rows.
            lista.LastVisibleItem.ZaznaczItem();
            Klawisz(lista, Keys.Down);
            Assert.Equal(130, lista.Items.Count);
            Assert.Equal("FV/130", Numery(f).Last());

            // Home reloads only the first page, so the list shrinks back to exactly FV/001..FV/100
            // instead of keeping the appended rows.
            Klawisz(lista, Keys.Home);
            Assert.Equal(Enumerable.Range(1, 100).Select(i => "FV/" + i.ToString("000")), Numery(f));

            // End loads the last page counted from the end: 100 rows starting at FV/031, with the
            // last row selected.
            Klawisz(lista, Keys.End);
            Assert.Equal(Enumerable.Range(31, 100).Select(i => "FV/" + i.ToString("000")), Numery(f));
            Assert.Equal("FV/130", lista.SelectedItems[0].Text);

            // PageUp on the first row of that tail page loads the 30 earlier rows in front of it,
            // restoring all 130 in order.
            lista.FirstVisibleItem.ZaznaczItem();
            Klawisz(lista, Keys.PageUp);
            Assert.Equal(Enumerable.Range(1, 130).Select(i => "FV/" + i.ToString("000")), Numery(f));

            // historia wg daty spłaty: dokumenty spłacone częściowo nie pokazują daty i tak są stronicowane
            CLBaza.Wykonaj("UPDATE rozliczenia SET splacona = 'C', splacona_kwota = 1, data_splaty = current_date");
            // Every row now has the same data_splaty, so the page boundary falls inside a run of
            // equal sort values. The expected 130 distinct numbers show that no row is skipped or
            // repeated.
            Pole<RadioButton>(f, "rbSplacone").Checked = true;
            Pole<CheckBox>(f, "cbSplaconeCzesciowe").Checked = true;
            Wywolaj(f, "clvRozliczenia_ColumnClick", null, new ContainerListViewEventArgs(null, lista.Columns[15]));
            lista.LastVisibleItem.ZaznaczItem();
            Klawisz(lista, Keys.Down);
            Assert.Equal(Enumerable.Range(1, 130).Select(i => "FV/" + i.ToString("000")), Numery(f));
        }

        [Fact]
        public void SortowanieFiltrIZakresDat()
        {
            // With the fourth argument at 5, 10 and -3, the default order is A/3, B/2, A/1, i.e.
            // ascending by that value.
            int k = Kontrahent("KOWALSKI");
            Dokument(k, "B/2", 10, 5);
            Dokument(k, "A/1", 10, 10);
            Dokument(k, "A/3", 10, -3);
            FmRozliczenia f = OtworzModul();
            Assert.Equal(new[] { "A/3", "B/2", "A/1" }, Numery(f));

            // Clicking column 0 re-sorts by document number.
            Wywolaj(f, "clvRozliczenia_ColumnClick", null, new ContainerListViewEventArgs(null, Lista(f).Columns[0]));
            Assert.Equal(new[] { "A/1", "A/3", "B/2" }, Numery(f));

            // The key is only buffered; the filter takes effect when the timer tick is fired by
            // hand. Lowercase 'a' keeps both uppercase A documents.
            Wywolaj(f, "clvRozliczenia_KeyPress", null, new KeyPressEventArgs('a'));
            Kliknij(f, "timKlawisz_Tick");
            Assert.Equal("a", Pole<TextBox>(f, "edFiltr").Text);
            Assert.Equal(new[] { "A/1", "A/3" }, Numery(f));
            // The buffer becomes "ax", which matches nothing and leaves the list empty.
            Wywolaj(f, "clvRozliczenia_KeyPress", null, new KeyPressEventArgs('x'));
            Kliknij(f, "timKlawisz_Tick");
            Assert.Empty(Numery(f));
            // Arrow keys on an empty list must not throw.
            Klawisz(Lista(f), Keys.Down);
            Klawisz(Lista(f), Keys.Up);
            // Backspace drops the last character, so the filter returns to "a".
            Wywolaj(f, "clvRozliczenia_KeyPress", null, new KeyPressEventArgs('\b'));
            Kliknij(f, "timKlawisz_Tick");
            Assert.Equal(new[] { "A/1", "A/3" }, Numery(f));

            // Sorting by the date column 9 is what makes the date-range button visible.
            Wywolaj(f, "clvRozliczenia_ColumnClick", null, new ContainerListViewEventArgs(null, Lista(f).Columns[9]));
            Assert.True(Pole<Button>(f, "btData").Visible);
            // The range today+4..today+6 includes only B/2 (offset 5); A/3 (-3) and A/1 (10) fall
            // outside. B/2 has no 'a', so the text filter no longer restricts the list here.
            ZOdpowiedziami(() => Kliknij(f, "btData_Click"), okno =>
            {
                Kontrolka<DateTimePicker>(okno, "edDataOd").Value = DateTime.Today.AddDays(4);
                Kontrolka<DateTimePicker>(okno, "edDataDo").Value = DateTime.Today.AddDays(6);
                okno.DialogResult = DialogResult.OK;
            });
            Assert.Equal(new[] { "B/2" }, Numery(f));

            // Clearing also resets the sort, because the default due order comes back rather than
            // the column-0 order.
            Kliknij(f, "btCzyscFiltr_Click");
            Assert.Equal(new[] { "A/3", "B/2", "A/1" }, Numery(f));
        }

        [Fact]
        public void WidokiNiesplaconeHistoriaPrzeterminowaneSposobIFilie()
        {
            // Sets up one overdue row (N/1), one with payment method 2 (N/2), a fully paid row
            // (T/1), a partly paid row (C/1, 4 of 10) and a row in a second branch (O/1). Dokument
            // returns the id bound to @p0.
            int k = Kontrahent("KOWALSKI");
            Dokument(k, "N/1", 10, -5);
            Dokument(k, "N/2", 10, 5, sposob: 2);
            CLBaza.Wykonaj("UPDATE rozliczenia SET splacona = 'T', splacona_kwota = wartosc, data_splaty = current_date WHERE wierz_id = @p0", Dokument(k, "T/1", 10));
            CLBaza.Wykonaj("UPDATE rozliczenia SET splacona = 'C', splacona_kwota = 4, data_splaty = current_date WHERE wierz_id = @p0", Dokument(k, "C/1", 10, 7));
            int filia = Sql("INSERT INTO filie (skrot, nazwa) VALUES ('ODDZIAL', 'Oddział') RETURNING filia_id");
            Dokument(k, "O/1", 10, 20, filia: filia);
            FmRozliczenia f = OtworzModul();
            // The unpaid view keeps partly paid C/1 but hides fully paid T/1 and the other
            // branch's O/1.
            Assert.Equal(new[] { "N/1", "N/2", "C/1" }, Numery(f));

            Pole<CheckBox>(f, "chbPrzeterminowane").Checked = true;
            Assert.Equal(new[] { "N/1" }, Numery(f));
            Pole<CheckBox>(f, "chbPrzeterminowane").Checked = false;

            // Value 2 matches N/2's sposob: 2; setting it back to 0 removes the restriction.
            Pole<ComboBox>(f, "cbPosrednik").SelectedValue = 2;
            Assert.Equal(new[] { "N/2" }, Numery(f));
            Pole<ComboBox>(f, "cbPosrednik").SelectedValue = 0;

            // Checked is set first and the click handler is called directly, because setting
            // Checked does not raise Click. Branch context adds O/1 and shows its abbreviation in
            // column 18.
            Pole<ToolStripButton>(f, "btKontekstFilii").Checked = true;
            Kliknij(f, "btKontekstFilii_Click");
            Assert.Equal(new[] { "N/1", "N/2", "C/1", "O/1" }, Numery(f));
            Assert.True(Lista(f).Columns[18].Visible);
            Assert.Equal("ODDZIAL", Lista(f).Items[3].SubItems[18].Text);
            Pole<ToolStripButton>(f, "btKontekstFilii").Checked = false;
            Kliknij(f, "btKontekstFilii_Click");
            Assert.Equal(3, Lista(f).Items.Count);

            // The paid view alone shows only T/1; adding partly paid rows puts C/1 before T/1.
            Pole<RadioButton>(f, "rbSplacone").Checked = true;
            Assert.Equal(new[] { "T/1" }, Numery(f));
            Pole<CheckBox>(f, "cbSplaconeCzesciowe").Checked = true;
            Assert.Equal(new[] { "C/1", "T/1" }, Numery(f));
        }

        [Fact]
        public void DokumentRozwijaSieDoSwoichSplat()
        {
            int k = Kontrahent("KOWALSKI");
            // The second payment of 20 is saved and then removed with 'C', so only the 30 counts.
            int dok = Dokument(k, "FV/1", 100);
            new CLSplata(30, 'N', DateTime.Today).ZapiszSplate(dok, 1, false, 2);
            CLSplata skasowana = new CLSplata(20, 'N', DateTime.Today);
            skasowana.ZapiszSplate(dok, 1, false, 1);
            skasowana.UsunSplate(dok, 'C');
            FmRozliczenia f = OtworzModul();
            ContainerListViewItem item = Lista(f).Items[0];
            // Column 13 holds the paid sum and column 14 the remainder: 100 - 30 = 70.
            Assert.Equal("30.00", item.SubItems[13].Text.Trim());
            Assert.Equal("70.00", item.SubItems[14].Text.Trim());

            // Expanding lists both payments, including the removed one marked in column 19. Column
            // 16 shows the method and column 20 the user.
            item.Expand();
            Assert.Equal(2, item.Items.Count);
            Assert.Equal("30.00", item.Items[0].SubItems[13].Text.Trim());
            Assert.Equal("Gotówka", item.Items[0].SubItems[16].Text);
            Assert.Equal("Administrator", item.Items[0].SubItems[20].Text);
            Assert.Equal("Skasowana", item.Items[1].SubItems[19].Text);
            // Selecting a payment row, not a document row, is what enables the delete-payment
            // button.
            item.Items[0].ZaznaczItem();
            Assert.True(Pole<ToolStripButton>(f, "btUsunSplate").Enabled);
        }

        [Fact]
        public void KazdaZakladkaPokazujeSwojRodzajRozliczen()
        {
            int k = Kontrahent("KOWALSKI");
            // One document per kind; the P row also needs sposob 4 to appear on its tab.
            Dokument(k, "W/1", 10, rodzaj: 'W');
            Dokument(k, "Z/1", 10, rodzaj: 'Z');
            Dokument(k, "K/1", 10, rodzaj: 'K');
            Dokument(k, "U/1", 10, rodzaj: 'U');
            Dokument(k, "P/1", 10, rodzaj: 'P', sposob: 4);
            FmRozliczenia f = OtworzModul();
            TabControl zakladki = Pole<TabControl>(f, "tcRozliczenia");
            // On the second tab the Z document is shown with a "D-" prefix on its number.
            string[] oczekiwane = { "W/1", "D-Z/1", "K/1", "U/1", "P/1" };
            for (int i = 0; i < 5; i++)
            {
                // Tab index i shows only the document of the matching kind, in the order W, Z, K,
                // U, P.
                zakladki.SelectedIndex = i;
                Assert.Equal(new[] { oczekiwane[i] }, Numery(f));
            }
        }

        [Fact]
        public void ModulPokazujeTylkoZakladkiZPrawami()
        {
            // With these three rights rows deleted, only these two pages remain, and the assertion
            // also fixes their order.
            CLBaza.Wykonaj("DELETE FROM prawa WHERE kod IN ('ZOB','KAU','POS')");
            FmRozliczenia f = OtworzModul();
            TabControl zakladki = Pole<TabControl>(f, "tcRozliczenia");
            Assert.Equal(new[] { "pageWierzytelnosci", "pagePolCard" }, zakladki.TabPages.Cast<TabPage>().Select(p => p.Name));
        }
    }
}
