/*
 * Tests how the module behaves once a contractor is chosen: a full unpaged list with check boxes,
 * the overpayment panel and the search filter. It also covers keyboard handling, the Escape steps,
 * each tab remembering its contractor, and a check box kept in configuration.
 */
using System.Linq;
using System.Windows.Forms;
using SelroTro.Komponenty;
using SelroTro.Komponenty.TreeList;
using SelroTro.Ogolne;
using Xunit;

namespace SelroTro.Rozliczenia.Tests
{
    public class KontrahentTests : TestBazy
    {

        [Fact]
        public void WybranyKontrahentMaWszystkieDokumentyZPolamiWyboruINadplata()
        {
            int a = Kontrahent("ALFA");
            int b = Kontrahent("BETA");
            // 120 documents for ALFA, plus one for another contractor that must not show up.
            for (int i = 1; i <= 120; i++) Dokument(a, "A/" + i, 10);
            Dokument(b, "B/1", 10);
            // An overpayment of 1500 for ALFA, shown with a space as the group separator.
            CLBaza.Wykonaj("INSERT INTO nadplaty (kontr_id, wartosc) VALUES (@p0, 1500)", a);
            FmRozliczenia f = OtworzModul();
            Assert.True(f.KeyPreview);

            // Sorting by column 4 before any contractor is chosen, with a null sender and a null
            // item, must not fail.
            Wywolaj(f, "clvRozliczenia_ColumnClick", null, new ContainerListViewEventArgs(null, Lista(f).Columns[4]));
            WybierzKontrahenta(f, "ALFA");
            ContainerListView lista = Lista(f);
            Assert.Equal(120, lista.Items.Count);
            Assert.True(lista.CheckedListView);
            // With paging off, all 120 items are in the list.
            Assert.False(lista.Stronicowanie);
            Assert.Equal("Rozliczenia - ALFA", f.Text);
            Assert.False(Pole<SplitContainer>(f, "splCWierzytelnosci").Panel2Collapsed);
            Assert.Equal("1 500.00", Pole<TextBox>(f, "edNadplata").Text.Trim());
            Assert.True(Pole<ToolStripButton>(f, "btZwrocNadplate").Enabled);

            FilterTextBox szukaj = Pole<FilterTextBox>(f, "edFiltrSzukaj");
            Assert.True(szukaj.Visible);
            // "A/11" matches A/11 and A/110 to A/119, eleven items in all.
            szukaj.Text = "A/11";
            System.Collections.Generic.List<string> widoczne = new System.Collections.Generic.List<string>();
            // The filter acts on the chain of visible items, so that chain is walked instead of
            // Items.
            for (ContainerListViewItem i = lista.FirstVisibleItem; i != null; i = i.NextVisibleItem) widoczne.Add(i.Text);
            Assert.Equal(11, widoczne.Count);
            Assert.All(widoczne, t => Assert.StartsWith("A/11", t));
            // A text found in no document hides every item.
            szukaj.Text = "CENTRALA";
            Assert.Null(lista.FirstVisibleItem);
            szukaj.Text = "";

            // Spacja zaznacza pole wyboru i nie trafia do filtra listy
            lista.Items[5].ZaznaczItem();
            // 0x100 and 0x102 are the Windows key-down and character messages; both are sent
            // straight to WndProc, as a real space key would arrive.
            Wywolaj(lista, "WndProc", Message.Create(lista.Handle, 0x100, (System.IntPtr)Keys.Space, System.IntPtr.Zero));
            Wywolaj(lista, "WndProc", Message.Create(lista.Handle, 0x102, (System.IntPtr)' ', System.IntPtr.Zero));
            // The wait and DoEvents let any delayed filtering run before the checks that no item
            // was hidden and that item 5 got checked.
            System.Threading.Thread.Sleep(300);
            Application.DoEvents();
            Assert.Equal(120, lista.Items.Count);
            Assert.Equal(CheckState.Checked, lista.Items[5].CheckBoxState);

            Pole<TextBox>(f, "edFiltr").Text = "x";
            // Escape works in steps: the first clears the filter text and keeps the contractor,
            // the second clears the contractor and the title, the third closes the form.
            Wywolaj(f, "FmRozliczenia_KeyDown", null, new KeyEventArgs(Keys.Escape));
            Assert.Equal("", Pole<TextBox>(f, "edFiltr").Text);
            Assert.Equal(a, f.KontrId);
            Wywolaj(f, "FmRozliczenia_KeyDown", null, new KeyEventArgs(Keys.Escape));
            Assert.Equal(0, f.KontrId);
            Assert.Equal("Rozliczenia", f.Text);
            Wywolaj(f, "FmRozliczenia_KeyDown", null, new KeyEventArgs(Keys.Escape));
            Assert.True(f.IsDisposed || !f.Visible);
        }

        [Fact]
        public void KazdaZakladkaPamietaSwojegoKontrahenta()
        {
            int a = Kontrahent("ALFA");
            Dokument(a, "K/1", 10, rodzaj: 'K');
            Dokument(a, "P/1", 10, rodzaj: 'P', sposob: 4);
            FmRozliczenia f = OtworzModul();
            TabControl zakladki = Pole<TabControl>(f, "tcRozliczenia");
            // Tabs 2 and 4 each get ALFA; tab 1 must show no contractor, and going back must
            // restore ALFA and the title.
            foreach (int zakladka in new[] { 2, 4 })
            {
                zakladki.SelectedIndex = zakladka;
                WybierzKontrahenta(f, "ALFA");
                zakladki.SelectedIndex = 1;
                Assert.Equal(0, f.KontrId);
                zakladki.SelectedIndex = zakladka;
                Assert.Equal(a, f.KontrId);
                Assert.Equal("Rozliczenia - ALFA", f.Text);
            }
        }

        [Fact]
        public void PoleSplaconeCzescioweZostajeDoNastepnegoOtwarcia()
        {
            FmRozliczenia f = OtworzModul();
            // Closing the form stores T where the base constructor had put N, and a newly opened
            // module reads it back as checked.
            Pole<CheckBox>(f, "cbSplaconeCzesciowe").Checked = true;
            f.Close();
            Assert.Equal("T", CLConfig.OdczytajWartosc("SplaconeCzesciowe"));
            Assert.True(Pole<CheckBox>(OtworzModul(), "cbSplaconeCzesciowe").Checked);
        }
    }
}
