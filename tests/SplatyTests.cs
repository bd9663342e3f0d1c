/*
 * Tests payment flows on the settlements form: paying one document in cash or by transfer and the
 * resulting cash documents and cash balance, the Elixir transfer file, payment blocks and the
 * methods offered, bulk card payment, the to-pay list and its totals, paying the list or an
 * amount, overpayments, compensation, deleting payments, and cash-register checks. The constructor
 * resets the Elixir folder, config keys, bank accounts, a cash balance of 1000 and company data,
 * then creates contractor ALFA and sets the session. Dialog answers passed to ZOdpowiedziami are
 * consumed in the order the dialogs appear.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelroTro.Komponenty;
using SelroTro.Komponenty.TreeList;
using SelroTro.Ogolne;
using Xunit;

namespace SelroTro.Rozliczenia.Tests
{
    public class SplatyTests : TestBazy
    {
        /// <summary>
        /// Deleted in the constructor, so PlikiElixir sees only files written by the current test.
        /// </summary>
        private readonly string folderElixir = Path.Combine(Path.GetTempPath(), "elixir_test");
        private readonly int kontr;

        public SplatyTests()
        {
            if (Directory.Exists(folderElixir)) Directory.Delete(folderElixir, true);
            CLConfig.ZapiszKlucz("FolderElixir", folderElixir);
            CLConfig.ZapiszKlucz("KasaPCID", "0");
            // The starting balance of 1000 is the base for StanKasy checks: 1000 + 123.45 =
            // 1123.45, and 1000 - 200 = 800.
            CLBaza.Wykonaj("UPDATE filie SET rachunek = 'PL61109010140000071219812874'; UPDATE kasy SET stan = 1000;" +
                           "UPDATE dane_firmy SET nazwa = 'Firma Handlowa', ulica = 'Długa 5', kod = '00-950', miasto = 'Warszawa'");
            kontr = Kontrahent("ALFA", "27 1140 2004 0000 3002 0135 5387");
            // Runs after the config keys are written, so the session starts with this test's
            // settings.
            Program.UstawSesje();
        }

        private static ContainerListView ListaSplat(FmRozliczenia f) { return Pole<ContainerListView>(f, "clvRozliczeniaSplata"); }
        /// <summary>
        /// Joins the paid flag and paid amount, e.g. "T 123.45" or "N 0.00".
        /// </summary>
        private static string Status(int dok) { return (string)CLBaza.Skalar("SELECT splacona || ' ' || splacona_kwota FROM rozliczenia WHERE wierz_id = @p0", dok); }
        /// <summary>
        /// Renders each cash document as number:line=amount, with lines ordered by poz_id and
        /// documents joined by "; " in dok_id order. It returns an empty string when there are
        /// none.
        /// </summary>
        private static string DokumentyKasowe() { return string.Join("; ", CLBaza.Zapytanie("SELECT d.numer || ':' || string_agg(p.numer || '=' || p.kwota, ',' ORDER BY p.poz_id) FROM dokumenty_kasowe d JOIN dokumenty_kasowe_poz p USING (dok_id) GROUP BY d.dok_id, d.numer ORDER BY d.dok_id").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0])); }
        private static decimal StanKasy() { return (decimal)CLBaza.Skalar("SELECT stan FROM kasy WHERE kasa_id = 1"); }
        private string Rok { get { return DateTime.Today.Year.ToString(); } }
        /// <summary>
        /// Decodes every file as code page 1250 and returns an empty array when no folder was
        /// created.
        /// </summary>
        private string[] PlikiElixir() { return Directory.Exists(folderElixir) ? Directory.GetFiles(folderElixir).Select(p => File.ReadAllText(p, Encoding.GetEncoding(1250))).ToArray() : new string[0]; }

        private void Zaznacz(FmRozliczenia f, params int[] dokumenty)
        {
            // Ticks the checkbox of matching top-level rows, which differs from ZaznaczItem, which
            // selects a row.
            foreach (ContainerListViewItem item in Lista(f).Items.Where(i => dokumenty.Contains(i.Id))) item.CheckBoxState = CheckState.Checked;
        }

        [Fact]
        public void SplataDokumentuGotowkaWystawiaKPIPokazujeSpladePodDokumentem()
        {
            int dok = Dokument(kontr, "FV/1", 123.45m, sposob: 2);
            FmRozliczenia f = OtworzModul();
            Lista(f).Items[0].ZaznaczItem();
            // Method 2 with one OK issues KP/1, marks the document fully paid, raises the balance
            // by 123.45 and drops the row from the unpaid list.
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(2), Odpowiedz(DialogResult.OK));
            Assert.Equal("Wystawiono dokument KP/1/" + Rok, Komunikaty.Single());
            Assert.Equal("T 123.45", Status(dok));
            Assert.Equal("KP/1/" + Rok + ":FV/1=123.45", DokumentyKasowe());
            Assert.Equal(1123.45m, StanKasy());
            Assert.Empty(Lista(f).Items);

            // In the paid view, the single payment appears under the document with its method and
            // amount.
            Pole<RadioButton>(f, "rbSplacone").Checked = true;
            ContainerListViewItem item = Lista(f).Items.Single();
            item.Expand();
            Assert.Equal("Gotówka", item.Items.Single().SubItems[16].Text);
            Assert.Equal("123.45", item.Items.Single().SubItems[13].Text.Trim());
        }

        [Fact]
        public void RozliczenieKartGotowkaObejmujeTylkoSplatyGotowkowe()
        {
            // Enabling this parameter is what produces the extra KPK document.
            CLBaza.Wykonaj("UPDATE parametry SET wartosc = 'T' WHERE klucz = 'KasaPolcard'");
            int przelew = Dokument(kontr, "FV/1", 300);
            Dokument(kontr, "FV/2", 100, 20);
            FmRozliczenia f = OtworzModul();
            Lista(f).Items.First(i => i.Id == przelew).ZaznaczItem();
            // The transfer payment of FV/1 must not appear in any cash document.
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(1));
            Lista(f).Items.Single().ZaznaczItem();
            // The cash payment takes two OK answers and yields both a KP and a KPK for FV/2 only.
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(2), Odpowiedz(DialogResult.OK), Odpowiedz(DialogResult.OK));
            Assert.Equal("KP/1/" + Rok + ":FV/2=100.00; KPK/1/" + Rok + ":FV/2=100.00", DokumentyKasowe());
        }

        [Fact]
        public void ZobowiazaniaGotowkaWystawiaKWAPrzelewemPlikElixir()
        {
            CLBaza.Wykonaj("UPDATE parametry SET wartosc = 'T' WHERE klucz = 'AutomatyczneGenerowanieEliksir'");
            int gotowka = Dokument(kontr, "FZ/1", 200, rodzaj: 'Z', rodzajDok: "D");
            int przelew = Dokument(kontr, "FZ/2", 1234.56m, 20, rodzaj: 'Z', rodzajDok: "D");
            FmRozliczenia f = OtworzModul();
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 1;
            Lista(f).Items.First(i => i.Id == gotowka).ZaznaczItem();
            // A cash payment of a liability issues KW and lowers the balance: 1000 - 200 = 800. No
            // Elixir file is written for cash.
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(2), Odpowiedz(DialogResult.OK));
            Assert.Equal("KW/1/" + Rok + ":D-FZ/1=200.00", DokumentyKasowe());
            Assert.Equal(800m, StanKasy());
            Assert.Empty(PlikiElixir());

            Lista(f).Items.Single(i => i.Id == przelew).ZaznaczItem();
            // A transfer payment writes exactly one Elixir file. The amount 1234.56 appears as
            // 123456, today's date as yyyyMMdd, and the title lists D-FZ/2.
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(1));
            Assert.Equal("T 1234.56", Status(przelew));
            Assert.Equal("110," + DateTime.Today.ToString("yyyyMMdd") + ",123456,10901014,0,\"61109010140000071219812874\",\"27114020040000300201355387\"," +
                         "\"Firma Handlowa|Długa 5|00-950 Warszawa\",\"ALFA sp. z o.o.|| \",0,11402004,\"Faktury: D-FZ/2\",\"\",\"\",\"51\"\r\n", PlikiElixir().Single());
        }

        [Fact]
        public void BlokadaSposobuPlatnosciIDostepneSposoby()
        {
            // Blocks card and cash payment above 100 and locks every contractor to method 2.
            CLBaza.Wykonaj("UPDATE parametry SET wartosc = 'T' WHERE klucz = 'BlokadaSplatyKartaGotowka'; UPDATE parametry SET wartosc = '100' WHERE klucz = 'BlokadaSplatyKwota'");
            CLBaza.Wykonaj("UPDATE kontrahenci SET blokada_sposobu_platnosci = 'T', nr_sposobu_platnosci = 2");
            int dok = Dokument(kontr, "FV/1", 500);
            FmRozliczenia f = OtworzModul();
            Lista(f).Items[0].ZaznaczItem();
            // Only one OK answer is scripted because the method dialog never opens. The payment is
            // refused and the status stays unpaid.
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Odpowiedz(DialogResult.OK));
            Assert.StartsWith("Brak możliwości spłaty rozliczenia.", Komunikaty.Single());
            Assert.Equal("N 0.00", Status(dok));

            // Reads the method ids from the dictionary bound to the combo box.
            Func<FmFormaSplaty, int[]> sposoby = fs => ((System.Collections.Generic.Dictionary<int, string>)((BindingSource)Kontrolka<ComboBox>(fs, "cbSposobPlatnosciFA").DataSource).DataSource).Keys.ToArray();
            // The fourth argument is the amount: 500 drops methods 2 and 3, while exactly 100
            // keeps them, so the limit allows an equal amount. With the second argument true, 2
            // and 3 are dropped even for 10.
            Assert.Equal(new[] { 1, 4, 5 }, sposoby(new FmFormaSplaty(false, false, 0, 500)));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, sposoby(new FmFormaSplaty(false, false, 0, 100)));
            Assert.Equal(new[] { 1, 4, 5 }, sposoby(new FmFormaSplaty(false, true, 0, 10)));
            // Passing 2 as the third argument disables the date picker.
            Assert.False(Kontrolka<DateTimePicker>(new FmFormaSplaty(false, false, 2, 10), "edData").Enabled);
            // Without these two rights rows only method 3 is offered.
            CLBaza.Wykonaj("DELETE FROM prawa WHERE kod IN ('RSK', 'RSP')");
            Assert.Equal(new[] { 3 }, sposoby(new FmFormaSplaty(false, false, 0, 10)));
        }

        [Fact]
        public void KartyPlatniczeZaznaczoneSplaconeWCalosciPoPytaniu()
        {
            int a = Dokument(kontr, "K/1", 10, rodzaj: 'K');
            int b = Dokument(kontr, "K/2", 20, rodzaj: 'K');
            int c = Dokument(kontr, "K/3", 30, rodzaj: 'K');
            FmRozliczenia f = OtworzModul();
            // The card tab (index 2) switches the list to checkboxes.
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 2;
            Assert.True(Lista(f).CheckedListView);
            Zaznacz(f, a, c);
            Lista(f).Items[0].ZaznaczItem();
            // a and c are checked; after method 1 and Yes both are fully paid, while unchecked b
            // stays unpaid and is the only remaining row.
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(1), Odpowiedz(DialogResult.Yes));
            Assert.Equal(new CLKomunikaty().ZwrocTekst(805), Komunikaty.Single());
            Assert.Equal(new[] { "T 10.00", "N 0.00", "T 30.00" }, new[] { Status(a), Status(b), Status(c) });
            Assert.Equal(new[] { b }, Lista(f).Items.Select(i => i.Id));
        }

        /// <summary>
        /// Reads a form text box with padding trimmed, for comparing formatted totals.
        /// </summary>
        private string Pole(FmRozliczenia f, string nazwa) { return Pole<TextBox>(f, nazwa).Text.Trim(); }

        private string[] NaLiscieSplat(FmRozliczenia f) { return ListaSplat(f).Items.Select(i => i.Text).ToArray(); }

        [Fact]
        public void ListaDoSplatyPrzenoszenieSumyUsuwanieICzyszczenie()
        {
            // A and B are overdue by 20 and 3 days, C and D are due in 5 and 10. A is partly paid
            // with 100, and there is an overpayment of 1000.
            int a = Dokument(kontr, "A", 1230, -20);
            int b = Dokument(kontr, "B", 246, -3);
            int c = Dokument(kontr, "C", 123, 5);
            int d = Dokument(kontr, "D", 615, 10);
            CLBaza.Wykonaj("UPDATE rozliczenia SET splacona = 'C', splacona_kwota = 100 WHERE wierz_id = @p0", a);
            CLBaza.Wykonaj("INSERT INTO nadplaty (kontr_id, wartosc) VALUES (@p0, 1000)", kontr);
            FmRozliczenia f = OtworzModul();
            WybierzKontrahenta(f, "ALFA");

            Zaznacz(f, c);
            // Moving the checked C leaves the other three in the main list.
            Kliknij(f, "btZaznaczone_Click");
            Assert.Equal(new[] { "C" }, NaLiscieSplat(f));
            Assert.Equal(3, Lista(f).Items.Count);

            // Adds the overdue A and B. Totals are 1230 + 246 + 123 = 1599 in value, 1599 - 100 =
            // 1499 outstanding and 1499 - 1000 = 499 to pay. 1599 splits into 1300 net and 299
            // VAT, the same ratio as 1230 = 1000 + 230.
            Kliknij(f, "btPrzeterminowane_Click");
            Assert.Equal(new[] { "A", "B", "C" }, NaLiscieSplat(f));
            Assert.Equal("1 599.00", Pole(f, "edWartoscWierzytelnosci"));
            Assert.Equal("1 499.00", Pole(f, "edZaleglosc"));
            Assert.Equal("499.00", Pole(f, "edDoSplaty"));
            Assert.Equal("299.00", Pole(f, "edVat"));
            Assert.Equal("1 300.00", Pole(f, "edNetto"));

            // Removing B lowers the value to 1599 - 246 = 1353.
            ListaSplat(f).Items[1].ZaznaczItem();
            Kliknij(f, "btUsun_Click");
            Assert.Equal(new[] { "A", "C" }, NaLiscieSplat(f));
            Assert.Equal("1 353.00", Pole(f, "edWartoscWierzytelnosci"));

            // Clearing returns all four documents to the main list.
            Kliknij(f, "btWyczysc_Click");
            Assert.Empty(NaLiscieSplat(f));
            Assert.Equal(4, Lista(f).Items.Count);

            // With 10 entered and Return pressed, only A (20 days overdue) is added; B (3 days) is
            // not.
            Pole<ToolStripTextBox>(f, "tsedZwlokaIle").Text = "10";
            Wywolaj(f, "tsedZwlokaIle_KeyDown", null, new KeyEventArgs(Keys.Return));
            Assert.Equal(new[] { "A" }, NaLiscieSplat(f));

            // Dropping a list of rows from the main list appends D after A.
            DataObject dane = new DataObject(new System.Collections.Generic.List<ContainerListViewItem> { Lista(f).Items.First(i => i.Id == d) });
            Wywolaj(f, "clvRozliczeniaSplata_DragDrop", null, new DragEventArgs(dane, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Equal(new[] { "A", "D" }, NaLiscieSplat(f));

            // The text in edFiltrSzukaj does not stop btWszystkie from moving every remaining row.
            Pole<FilterTextBox>(f, "edFiltrSzukaj").Text = "B";
            Kliknij(f, "btWszystkie_Click");
            Assert.Equal(new[] { "A", "B", "C", "D" }, NaLiscieSplat(f));
            Assert.Empty(Lista(f).Items);
        }

        [Fact]
        public void SplataCalejListyJednymDokumentemKasowymIJednymPrzelewem()
        {
            CLBaza.Wykonaj("UPDATE parametry SET wartosc = 'T' WHERE klucz = 'AutomatyczneGenerowanieEliksir'");
            int a = Dokument(kontr, "A", 100, sposob: 1);
            int b = Dokument(kontr, "B", 50.5m, 3, sposob: 1);
            FmRozliczenia f = OtworzModul();
            WybierzKontrahenta(f, "ALFA");
            Kliknij(f, "btWszystkie_Click");
            // With an amount entered, the list-payment item is disabled; clearing the amount
            // enables it again.
            Pole<ToolStripTextBox>(f, "edWplaconaKwota").Text = "10";
            Kliknij(f, "tsBtSplata_Click");
            Assert.False(Pole<ToolStripMenuItem>(f, "btSplataListy").Enabled);
            Pole<ToolStripTextBox>(f, "edWplaconaKwota").Text = "";
            Kliknij(f, "tsBtSplata_Click");
            Assert.True(Pole<ToolStripMenuItem>(f, "btSplataListy").Enabled);

            // One KP covers the whole list, and its expected line order is B before A.
            ZOdpowiedziami(() => Kliknij(f, "btSplataListy_Click"), Sposob(2), Odpowiedz(DialogResult.OK));
            Assert.Equal(new[] { "T 100.00", "T 50.50" }, new[] { Status(a), Status(b) });
            Assert.Equal("KP/1/" + Rok + ":B=50.50,A=100.00", DokumentyKasowe());
            Assert.Empty(NaLiscieSplat(f));

            int z1 = Dokument(kontr, "Z1", 300, rodzaj: 'Z', rodzajDok: "D");
            int z2 = Dokument(kontr, "Z2", 200, 1, rodzaj: 'Z', rodzajDok: "D");
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 1;
            WybierzKontrahenta(f, "ALFA");
            Kliknij(f, "btWszystkie_Click");
            // Both transfer liabilities go into one file: 300 + 200 = 500 appears as 50000, and
            // the title lists D-Z2 before D-Z1.
            ZOdpowiedziami(() => Kliknij(f, "btSplataListy_Click"), Sposob(1));
            Assert.Equal(new[] { "T 300.00", "T 200.00" }, new[] { Status(z1), Status(z2) });
            string plik = PlikiElixir().Single();
            Assert.Contains(",50000,", plik);
            Assert.Contains("\"Faktury: D-Z2, D-Z1\"", plik);
        }

        [Fact]
        public void SplataKwotaRozkladaWplateNadplataNajpierw()
        {
            int a = Dokument(kontr, "A", 1000, 1);
            int b = Dokument(kontr, "B", 700, 2);
            CLBaza.Wykonaj("INSERT INTO nadplaty (kontr_id, wartosc) VALUES (@p0, 1000)", kontr);
            FmRozliczenia f = OtworzModul();
            WybierzKontrahenta(f, "ALFA");
            Kliknij(f, "btWszystkie_Click");
            // The amount box must be 150 wide once the list is filled.
            Assert.Equal(150, Pole<ToolStripTextBox>(f, "edWplaconaKwota").TextBox.Width);
            Pole<ToolStripTextBox>(f, "edWplaconaKwota").Text = "500";
            // 500 by transfer: the overpayment of 1000 first covers A in full, then the 500 goes
            // to B, leaving it partly paid. No cash document is issued.
            ZOdpowiedziami(() => Kliknij(f, "btSplataKwoty_Click"), Sposob(1));
            Assert.Equal(new[] { "T 1000.00", "C 500.00" }, new[] { Status(a), Status(b) });
            Assert.Equal(0m, SelroTro.ObiektyDanych.CLRozliczenia.ZwrocNadplateKontrahenta(kontr));
            Assert.Equal("", DokumentyKasowe());
        }

        [Fact]
        public void SplataKwotaPonadZaleglosciTworzyNadplateZeSwoimKP()
        {
            int a = Dokument(kontr, "A", 100);
            FmRozliczenia f = OtworzModul();
            WybierzKontrahenta(f, "ALFA");
            Kliknij(f, "btWszystkie_Click");
            Pole<ToolStripTextBox>(f, "edWplaconaKwota").Text = "-5";
            // A negative amount asks for confirmation, and answering No leaves everything
            // unchanged.
            ZOdpowiedziami(() => Kliknij(f, "btSplataKwoty_Click"), Odpowiedz(DialogResult.No));
            Assert.Equal("Czy napeweno chcesz zwiększyć zaległość Kontrahenta ?", Komunikaty.Single());
            Assert.Equal("N 0.00", Status(a));

            Pole<ToolStripTextBox>(f, "edWplaconaKwota").Text = "300";
            // 300 against 100 outstanding: A is paid by KP/1 and the extra 200 becomes an
            // overpayment with its own KP/2. The warning is the second message.
            ZOdpowiedziami(() => Kliknij(f, "btSplataKwoty_Click"), Odpowiedz(DialogResult.Yes), Sposob(2), Odpowiedz(DialogResult.OK), Odpowiedz(DialogResult.OK));
            Assert.StartsWith("Wpłacona kwota jest większa od zaległości.", Komunikaty[1]);
            Assert.Equal("T 100.00", Status(a));
            Assert.Equal(200m, SelroTro.ObiektyDanych.CLRozliczenia.ZwrocNadplateKontrahenta(kontr));
            Assert.Equal("KP/1/" + Rok + ":A=100.00; KP/2/" + Rok + ":Nadpłata=200.00", DokumentyKasowe());
        }

        [Fact]
        public void KompensataRozliczaNajpierwKorekte()
        {
            int korekta = Dokument(kontr, "KOR", -50, 1, rodzajDok: "K");
            int faktura = Dokument(kontr, "FV", 100, 2);
            FmRozliczenia f = OtworzModul();
            WybierzKontrahenta(f, "ALFA");
            Kliknij(f, "btWszystkie_Click");
            // The correction of -50 reduces the amount to pay to 100 - 50 = 50.
            Assert.Equal("50.00", Pole(f, "edDoSplaty"));
            Pole<ToolStripTextBox>(f, "edWplaconaKwota").Text = "50";
            // Paying 50 settles both rows, with the correction recorded at its full -50.
            ZOdpowiedziami(() => Kliknij(f, "btSplataKwoty_Click"), Sposob(1));
            Assert.Equal(new[] { "T -50.00", "T 100.00" }, new[] { Status(korekta), Status(faktura) });
        }

        [Fact]
        public void ZwrotNadplatyGotowkaWystawiaKW()
        {
            Dokument(kontr, "A", 100);
            CLBaza.Wykonaj("INSERT INTO nadplaty (kontr_id, wartosc) VALUES (@p0, 75)", kontr);
            FmRozliczenia f = OtworzModul();
            WybierzKontrahenta(f, "ALFA");
            Assert.True(Pole<ToolStripButton>(f, "btZwrocNadplate").Enabled);
            // Returning the overpayment of 75 in cash issues KW, zeroes the overpayment and
            // disables the button.
            ZOdpowiedziami(() => Kliknij(f, "btZwrocNadplate_Click"), Sposob(2), Odpowiedz(DialogResult.OK));
            Assert.Equal(0m, SelroTro.ObiektyDanych.CLRozliczenia.ZwrocNadplateKontrahenta(kontr));
            Assert.Equal("KW/1/" + Rok + ":Nadpłata=75.00", DokumentyKasowe());
            Assert.Equal("0.00", Pole(f, "edNadplata"));
            Assert.False(Pole<ToolStripButton>(f, "btZwrocNadplate").Enabled);
        }

        [Fact]
        public void UsuniecieSplatyPrzywracaStatusDokumentu()
        {
            int dok = Dokument(kontr, "FV/1", 100);
            // The 40 payment is dated three days back; the 60 is today's.
            new SelroTro.ObiektyDanych.CLSplata(40, 'N', DateTime.Today.AddDays(-3)).ZapiszSplate(dok, 1, false, 1);
            new SelroTro.ObiektyDanych.CLSplata(60, 'N', DateTime.Today).ZapiszSplate(dok, 1, true, 1);
            Func<object> dataSplaty = () => CLBaza.Skalar("SELECT data_splaty FROM rozliczenia WHERE wierz_id = @p0", dok);
            FmRozliczenia f = OtworzModul();
            Pole<RadioButton>(f, "rbSplacone").Checked = true;
            ContainerListViewItem item = Lista(f).Items.Single();
            item.Expand();
            item.Items[1].ZaznaczItem();
            // Deleting the 60 leaves 40 partly paid and marks the payment with status S.
            // data_splaty falls back to the remaining payment's date.
            ZOdpowiedziami(() => Kliknij(f, "btUsunSplate_Click"), Odpowiedz(DialogResult.Yes));
            Assert.Equal("Czy chcesz usunąć spłate   60.00 dokumentu FV/1", Komunikaty.Single());
            Assert.Equal("C 40.00", Status(dok));
            Assert.Equal("S", (string)CLBaza.Skalar("SELECT status FROM splaty WHERE wartosc = 60"));
            Assert.Equal(DateTime.Today.AddDays(-3), dataSplaty());

            // In the partly paid view, row 1 is the already-deleted payment; deleting it again
            // must not change the status.
            Pole<CheckBox>(f, "cbSplaconeCzesciowe").Checked = true;
            item = Lista(f).Items.Single();
            item.Expand();
            item.Items[1].ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btUsunSplate_Click"), Odpowiedz(DialogResult.Yes));
            Assert.Equal("C 40.00", Status(dok));

            // Deleting the last live payment resets the document to unpaid with no repayment date.
            item = Lista(f).Items.Single();
            item.Expand();
            item.Items[0].ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btUsunSplate_Click"), Odpowiedz(DialogResult.Yes));
            Assert.Equal("N 0.00", Status(dok));
            Assert.Equal(DBNull.Value, dataSplaty());
        }

        [Fact]
        public void KontroleKasyZatrzymujaSplateZeSwoimKomunikatem()
        {
            int dok = Dokument(kontr, "FV/1", 100);
            int zob = Dokument(kontr, "FZ/1", 5000, rodzaj: 'Z', rodzajDok: "D");
            int bezKasy = Dokument(kontr, "FV/2", 50, 20);
            // With no cash registers, the cash payment is refused with this message and the
            // document stays unpaid.
            CLBaza.Wykonaj("DELETE FROM kasy");
            FmRozliczenia f = OtworzModul();
            Lista(f).Items[0].ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(2), Odpowiedz(DialogResult.OK));
            Assert.Equal("Nie można wystawić dokumentu kasowego: brak kasy stanowiskowej i kasy w bieżącej filii", Komunikaty.Last());
            Assert.Equal("N 0.00", Status(dok));

            // gotówka bez aktualizacji kasy: spłata zapisana, dokument kasowy nie powstaje
            CLBaza.Wykonaj("INSERT INTO sposoby_platnosci VALUES (6, 'Gotówka bez kasy', 'T', 'N', 'N', 'N')");
            // Method 6 is cash without a register update, so the payment is saved and no cash
            // document appears.
            Lista(f).Items.First(i => i.Id == bezKasy).ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(6), Odpowiedz(DialogResult.OK));
            Assert.Equal("T 50.00", Status(bezKasy));
            Assert.Equal("", DokumentyKasowe());

            // A register holding 1000 cannot pay out 5000, so the liability stays unpaid.
            CLBaza.Wykonaj("INSERT INTO kasy (kasa_id, filia_id, nazwa, stan) VALUES (1, 1, 'Kasa', 1000)");
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 1;
            Lista(f).Items[0].ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(2), Odpowiedz(DialogResult.OK));
            Assert.Equal("Stan kasy (1000.00) nie pozwala wypłacić 5000.00.", Komunikaty.Last());
            Assert.Equal("N 0.00", Status(zob));

            int filia = Sql("INSERT INTO filie (skrot, nazwa) VALUES ('ODDZIAL', 'Oddział') RETURNING filia_id");
            // Points KasaPCID at a register in another branch. Here the payment is still saved and
            // only the cash document is skipped, unlike the case with no register at all.
            CLConfig.ZapiszKlucz("KasaPCID", Sql("INSERT INTO kasy (filia_id, nazwa) VALUES (@p0, 'Kasa oddziału') RETURNING kasa_id", filia).ToString());
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 0;
            Lista(f).Items[0].ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(2), Odpowiedz(DialogResult.OK));
            Assert.Equal("Brak dostepu do kasy stanowiskowej wybranej filii. Dokumety kasowe trzeba utworzyć ręcznie", Komunikaty.Last());
            Assert.Equal("T 100.00", Status(dok));
            Assert.Equal("", DokumentyKasowe());
        }
    }
}
