using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelroTro.Komponenty.TreeList;
using SelroTro.Ogolne;
using Xunit;

namespace SelroTro.Rozliczenia.Tests
{
    public class SplatyTests : TestBazy
    {
        private readonly string folderElixir = Path.Combine(Path.GetTempPath(), "elixir_test");
        private readonly int kontr;

        public SplatyTests()
        {
            if (Directory.Exists(folderElixir)) Directory.Delete(folderElixir, true);
            CLConfig.ZapiszKlucz("FolderElixir", folderElixir);
            CLConfig.ZapiszKlucz("KasaPCID", "0");
            CLBaza.Wykonaj("UPDATE filie SET rachunek = 'PL61109010140000071219812874'; UPDATE kasy SET stan = 1000;" +
                           "UPDATE dane_firmy SET nazwa = 'Firma Handlowa', ulica = 'Długa 5', kod = '00-950', miasto = 'Warszawa'");
            kontr = Kontrahent("ALFA", "27 1140 2004 0000 3002 0135 5387");
            Program.UstawSesje();
        }

        private static ContainerListView Lista(FmRozliczenia f) { return Pole<ContainerListView>(f, "clvRozliczenia"); }
        private static ContainerListView ListaSplat(FmRozliczenia f) { return Pole<ContainerListView>(f, "clvRozliczeniaSplata"); }
        private static string Status(int dok) { return (string)CLBaza.Skalar("SELECT splacona || ' ' || splacona_kwota FROM rozliczenia WHERE wierz_id = @p0", dok); }
        private static string DokumentyKasowe() { return string.Join("; ", CLBaza.Zapytanie("SELECT d.numer || ':' || string_agg(p.numer || '=' || p.kwota, ',' ORDER BY p.poz_id) FROM dokumenty_kasowe d JOIN dokumenty_kasowe_poz p USING (dok_id) GROUP BY d.dok_id, d.numer ORDER BY d.dok_id").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0])); }
        private static decimal StanKasy() { return (decimal)CLBaza.Skalar("SELECT stan FROM kasy WHERE kasa_id = 1"); }
        private string Rok { get { return DateTime.Today.Year.ToString(); } }
        private string[] PlikiElixir() { return Directory.Exists(folderElixir) ? Directory.GetFiles(folderElixir).Select(p => File.ReadAllText(p, Encoding.GetEncoding(1250))).ToArray() : new string[0]; }

        private void Zaznacz(FmRozliczenia f, params int[] dokumenty)
        {
            foreach (ContainerListViewItem item in Lista(f).Items.Where(i => dokumenty.Contains(i.Id))) item.CheckBoxState = CheckState.Checked;
        }

        [Fact]
        public void SplataDokumentuGotowkaWystawiaKPIPokazujeSpladePodDokumentem()
        {
            int dok = Dokument(kontr, "FV/1", 123.45m, sposob: 2);
            FmRozliczenia f = OtworzModul();
            Lista(f).Items[0].ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(2), Odpowiedz(DialogResult.OK));
            Assert.Equal("Wystawiono dokument KP/1/" + Rok, Komunikaty.Single());
            Assert.Equal("T 123.45", Status(dok));
            Assert.Equal("KP/1/" + Rok + ":FV/1=123.45", DokumentyKasowe());
            Assert.Equal(1123.45m, StanKasy());
            Assert.Empty(Lista(f).Items);

            Pole<RadioButton>(f, "rbSplacone").Checked = true;
            ContainerListViewItem item = Lista(f).Items.Single();
            item.Expand();
            Assert.Equal("Gotówka", item.Items.Single().SubItems[16].Text);
            Assert.Equal("123.45", item.Items.Single().SubItems[13].Text.Trim());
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
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(2), Odpowiedz(DialogResult.OK));
            Assert.Equal("KW/1/" + Rok + ":D-FZ/1=200.00", DokumentyKasowe());
            Assert.Equal(800m, StanKasy());
            Assert.Empty(PlikiElixir());

            Lista(f).Items.Single(i => i.Id == przelew).ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(1));
            Assert.Equal("T 1234.56", Status(przelew));
            Assert.Equal("110," + DateTime.Today.ToString("yyyyMMdd") + ",123456,10901014,0,\"61109010140000071219812874\",\"27114020040000300201355387\"," +
                         "\"Firma Handlowa|Długa 5|00-950 Warszawa\",\"ALFA sp. z o.o.|| \",0,11402004,\"Faktury: D-FZ/2\",\"\",\"\",\"51\"\r\n", PlikiElixir().Single());
        }

        [Fact]
        public void BlokadaSposobuPlatnosciIDostepneSposoby()
        {
            CLBaza.Wykonaj("UPDATE parametry SET wartosc = 'T' WHERE klucz = 'BlokadaSplatyKartaGotowka'; UPDATE parametry SET wartosc = '100' WHERE klucz = 'BlokadaSplatyKwota'");
            CLBaza.Wykonaj("UPDATE kontrahenci SET blokada_sposobu_platnosci = 'T', nr_sposobu_platnosci = 2");
            int dok = Dokument(kontr, "FV/1", 500);
            FmRozliczenia f = OtworzModul();
            Lista(f).Items[0].ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Odpowiedz(DialogResult.OK));
            Assert.StartsWith("Brak możliwości spłaty rozliczenia.", Komunikaty.Single());
            Assert.Equal("N 0.00", Status(dok));

            Func<FmFormaSplaty, int[]> sposoby = fs => ((System.Collections.Generic.Dictionary<int, string>)((BindingSource)Kontrolka<ComboBox>(fs, "cbSposobPlatnosciFA").DataSource).DataSource).Keys.ToArray();
            Assert.Equal(new[] { 1, 4, 5 }, sposoby(new FmFormaSplaty(false, false, 0, 500)));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, sposoby(new FmFormaSplaty(false, false, 0, 100)));
            Assert.Equal(new[] { 1, 4, 5 }, sposoby(new FmFormaSplaty(false, true, 0, 10)));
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
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 2;
            Assert.True(Lista(f).CheckedListView);
            Zaznacz(f, a, c);
            Lista(f).Items[0].ZaznaczItem();
            ZOdpowiedziami(() => Kliknij(f, "btSplata_Click"), Sposob(1), Odpowiedz(DialogResult.Yes));
            Assert.Equal(new CLKomunikaty().ZwrocTekst(805), Komunikaty.Single());
            Assert.Equal(new[] { "T 10.00", "N 0.00", "T 30.00" }, new[] { Status(a), Status(b), Status(c) });
            Assert.Equal(new[] { b }, Lista(f).Items.Select(i => i.Id));
        }
    }
}
