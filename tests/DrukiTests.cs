/*
 * Tests the printing of bank transfer and cash deposit forms, the payment demand report and the
 * amount-in-words conversion, on a database seeded by the base class plus extra company data. Each
 * print test opens the settlements module with a contractor's documents listed. It then drives the
 * modal dialogs through a queue of scripted answers, waits for the PDF the print produced and
 * inspects pixel regions of its first page. The list of PDFs taken before printing is what lets
 * the helper tell the new file from older ones in the same folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using SelroTro.Komponenty.TreeList;
using SelroTro.Ogolne;
using Xunit;

namespace SelroTro.Rozliczenia.Tests
{
    public class DrukiTests : TestBazy
    {
        /// <summary>
        /// PDFs written by the printer are looked for here; the folder may not exist before the
        /// first print, and both Pdfy and NowyWydruk allow for that.
        /// </summary>
        private static readonly string FolderPdf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        public DrukiTests()
        {
            // These rows are added after the base constructor has rebuilt the schema, so every
            // test has the branch account, the company data and two annotation texts, one for each
            // demand kind used later.
            CLBaza.Wykonaj("UPDATE filie SET rachunek = 'PL61109010140000071219812874';" +
                           "UPDATE dane_firmy SET nazwa = 'Firma Handlowa', nip = '5260250274', ulica = 'Długa 5', kod = '00-950', miasto = 'Warszawa', " +
                           "telefon = '22 100 20 30', email = 'biuro@firma.pl', bank = 'Bank Polski', numer_konta = '61 1090 1014 0000 0712 1981 2874';" +
                           "INSERT INTO adnotacje (rodzaj, tekst) VALUES ('PPW', 'Brak wpłaty skutkuje skierowaniem sprawy do sądu.'), ('POZ', 'Prosimy o terminową zapłatę.')");
            // The session is set again after the updates, with the same call the base constructor
            // makes after loading the schema.
            Program.UstawSesje();
        }

        /// <summary>
        /// Creates contractor ALFA with the given account and one document per amount, named FV/1,
        /// FV/2 and so on, with the second of kind K. Due dates are 10, 9, 8... days ago. It then
        /// selects ALFA and loads all its documents, so the print actions have a list to work on.
        /// Example: amounts 100 and 23.45 give FV/1 due 10 days ago and a kind-K FV/2 due 9 days
        /// ago.
        /// </summary>
        private FmRozliczenia ModulZListaSplat(string konto, params decimal[] kwoty)
        {
            int k = Kontrahent("ALFA", konto);
            for (int i = 0; i < kwoty.Length; i++) Dokument(k, "FV/" + (i + 1), kwoty[i], -10 + i, rodzajDok: i == 1 ? "K" : "F");
            FmRozliczenia f = OtworzModul();
            WybierzKontrahenta(f, "ALFA");
            Kliknij(f, "btWszystkie_Click");
            return f;
        }

        /// <summary>
        /// Pierwsza strona PDF-u, który drukarka (cups-pdf) zapisała po wydruku, jako obraz 100 dpi (piksel = jednostka wydruku).
        /// </summary>
        private static Bitmap NowyWydruk(string[] przed)
        {
            // Polls up to 100 times with 200 ms pauses, roughly 20 seconds, before giving up with
            // TimeoutException.
            for (int i = 0; i < 100; i++)
            {
                // Except(przed) leaves only files that appeared after the snapshot; a missing
                // folder counts as no file yet.
                string plik = Directory.Exists(FolderPdf) ? Directory.GetFiles(FolderPdf, "*.pdf").Except(przed).FirstOrDefault() : null;
                if (plik != null)
                {
                    // The half-second pause gives the printer time to finish writing the file
                    // before it is converted.
                    Thread.Sleep(500);
                    string png = Path.Combine(Path.GetTempPath(), "wydruk");
                    // pdftoppm renders only page 1 at 100 dpi; with -singlefile it writes the
                    // given name plus .png, which the next line opens.
                    Process.Start(new ProcessStartInfo("pdftoppm", "-png -r 100 -f 1 -l 1 -singlefile \"" + plik + "\" " + png) { UseShellExecute = false }).WaitForExit();
                    return new Bitmap(png + ".png");
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("brak wydruku w " + FolderPdf);
        }

        /// <summary>
        /// Counts the pixels of the rectangle that satisfy the predicate. Right and Bottom are
        /// exclusive, so a 580x20 area means 11,600 checks.
        /// </summary>
        private static int Piksele(Bitmap b, Rectangle r, Func<Color, bool> warunek)
        {
            int ile = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (warunek(b.GetPixel(x, y))) ile++;
            return ile;
        }

        /// <summary>
        /// Every channel must be below 100, so black and dark grey text count, while red print (R
        /// above 150) does not.
        /// </summary>
        private static bool Czarny(Color c) { return c.R < 100 && c.G < 100 && c.B < 100; }

        /// <summary>
        /// Red means a strong red channel with both green and blue under 100.
        /// </summary>
        private static bool Czerwony(Color c) { return c.R > 150 && c.G < 100 && c.B < 100; }

        /// <summary>
        /// Page areas in 100 dpi pixels: a 580x20 band at (93,40) and a 550x18 band at (100,195).
        /// </summary>
        private static readonly Rectangle NazwaOdbiorcy = new Rectangle(93, 40, 580, 20), RachunekNadawcy = new Rectangle(100, 195, 550, 18);

        /// <summary>
        /// Snapshot of the existing PDFs, taken before a print and later handed to NowyWydruk; it
        /// is an empty array when the folder is missing.
        /// </summary>
        private static string[] Pdfy() { return Directory.Exists(FolderPdf) ? Directory.GetFiles(FolderPdf, "*.pdf") : new string[0]; }

        [Fact]
        public void PolecenieprzelewuPodgladDrukIUstawienia()
        {
            // The two amounts give a transfer of 100 + 23.45 = 123.45, which the dialog must show.
            FmRozliczenia f = ModulZListaSplat("27 1140 2004 0000 3002 0135 5387", 100, 23.45m);
            string[] przed = Pdfy();
            string podpis = null, podpisPoUstawieniach = null;
            bool podglad = false;
            // Answers are used in order: the form dialog, then the printer dialog opened by
            // butUstawienia, then the form again. After that come the preview window and finally
            // the form a third time, to print and close.
            ZOdpowiedziami(() => Kliknij(f, "btDrukFormularz_Click"),
                okno =>
                {
                    Assert.Equal("123.45 PLN", Kontrolka<Label>(okno, "labKwota").Text);
                    Assert.Equal("Centrala", Kontrolka<Label>(okno, "labNazwaFilii").Text);
                    Assert.Equal("PL61109010140000071219812874", Kontrolka<Label>(okno, "labNrRachFilii").Text);
                    Assert.Equal("ALFA sp. z o.o.", Kontrolka<Label>(okno, "labNazwaKontr").Text);
                    Assert.Equal("27 1140 2004 0000 3002 0135 5387", Kontrolka<Label>(okno, "labNrRachKontr").Text);
                    Kontrolka<TextBox>(okno, "tbTytulem").Text = "Źródło wpłaty: faktury FV/1 i FV/2 z listy rozliczeń kontrahenta ALFA";
                    // The assigned title is longer than 54 characters; the assertion expects the
                    // box to keep only the first 54.
                    Assert.Equal(54, Kontrolka<TextBox>(okno, "tbTytulem").Text.Length);
                    podpis = okno.Controls.Find("gbParamWydruku", true)[0].Text;
                    Kontrolka<Button>(okno, "butUstawienia").PerformClick();
                },
                drukarka => drukarka.AcceptButton.PerformClick(),
                okno =>
                {
                    podpisPoUstawieniach = okno.Controls.Find("gbParamWydruku", true)[0].Text;
                    Kontrolka<Button>(okno, "butPodglad").PerformClick();
                },
                zPodgladu => { for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(50); } podglad = true; zPodgladu.Close(); },
                okno => { Kontrolka<Button>(okno, "butDrukuj").PerformClick(); okno.Close(); });
            // The group box caption must read the same before and after the printer dialog.
            Assert.Equal("Parametry wydruku na PDF", podpis);
            Assert.Equal("Parametry wydruku na PDF", podpisPoUstawieniach);
            Assert.True(podglad);
            // Blocks until the new PDF appears, then returns its first page as a bitmap.
            Bitmap wydruk = NowyWydruk(przed);
            Assert.True(Piksele(wydruk, NazwaOdbiorcy, Czarny) > 100);
            NazwaOdbiorcy.Offset(0, 500);
            Assert.True(Piksele(wydruk, NazwaOdbiorcy, Czarny) > 100);
            Assert.True(Piksele(wydruk, RachunekNadawcy, Czarny) > 100);
            Assert.True(Piksele(wydruk, new Rectangle(93, 296, 580, 7), Czarny) > 0, "kreski nad Ź i Ó tytułu");
            // No message box may have appeared during any of the steps.
            Assert.Empty(Komunikaty);
        }

        [Fact]
        public void WplataGotowkowaBezRachunkuNadawcyZKwotaSlownie()
        {
            // A single document of 1234.5; the contractor still has an account, so hiding it must
            // come from the cash choice alone.
            FmRozliczenia f = ModulZListaSplat("27 1140 2004 0000 3002 0135 5387", 1234.5m);
            string[] przed = Pdfy();
            ZOdpowiedziami(() => Kliknij(f, "btDrukFormularz_Click"), okno =>
            {
                // Switching to cash must hide the contractor account label before printing.
                Kontrolka<RadioButton>(okno, "rbGotowka").Checked = true;
                Assert.False(Kontrolka<Label>(okno, "labNrRachKontr").Visible);
                Kontrolka<Button>(okno, "butDrukuj").PerformClick();
                okno.Close();
            });
            Bitmap wydruk = NowyWydruk(przed);
            // The region must hold dark print and no red pixels at all.
            Assert.True(Piksele(wydruk, RachunekNadawcy, Czarny) > 100);
            Assert.Equal(0, Piksele(wydruk, RachunekNadawcy, Czerwony));
        }

        [Fact]
        public void KontroleKwotyIRachunku()
        {
            // The two amounts cancel to zero, so the first attempt stops at the amount check; the
            // account string is one the later account check rejects.
            FmRozliczenia f = ModulZListaSplat("PL6110901014000007121981287412", 100, -100);
            // Only one answer is queued and it must be used, so only the message box appears and
            // no form dialog.
            ZOdpowiedziami(() => Kliknij(f, "btDrukFormularz_Click"), Odpowiedz(DialogResult.OK));
            Assert.Equal(new[] { "Nieprawidłowa kwota do przelewu." }, Komunikaty);

            // Removing the second, negative document leaves 100 to transfer, so the amount check
            // passes and the account check is reached.
            Pole<ContainerListView>(f, "clvRozliczeniaSplata").Items[1].ZaznaczItem();
            Kliknij(f, "btUsun_Click");
            // The snapshot is taken only now, so the PDF from this print attempt is the one
            // inspected.
            string[] przed = Pdfy();
            // The account message opens inside the butDrukuj answer, and its OK comes before the
            // form is closed.
            ZOdpowiedziami(() => Kliknij(f, "btDrukFormularz_Click"),
                okno => Kontrolka<Button>(okno, "butDrukuj").PerformClick(), Odpowiedz(DialogResult.OK), okno => okno.Close());
            Assert.Equal(new[] { "Nieprawidłowa kwota do przelewu.", "Nieprawidłowy numer rachunku nadawcy." }, Komunikaty);
            // The new PDF must have no dark pixels in the name region.
            Assert.Equal(0, Piksele(NowyWydruk(przed), NazwaOdbiorcy, Czarny));
        }

        /// <summary>
        /// The cases cover one złoty, the plural form with 05/100, a thousand with no hundreds, and
        /// millions in a non-PLN currency whose code is written as is. Example: 22.05 gives
        /// "dwadzieścia dwa złote 05/100".
        /// </summary>
        [Theory]
        [InlineData(1, "PLN", "jeden złoty 00/100")]
        [InlineData(22.05, "PLN", "dwadzieścia dwa złote 05/100")]
        [InlineData(1015, "PLN", "jeden tysiąc piętnaście złotych 00/100")]
        [InlineData(2112345.9, "EUR", "dwa miliony sto dwanaście tysięcy trzysta czterdzieści pięć EUR 90/100")]
        public void KwotaSlownie(decimal kwota, string waluta, string slownie)
        {
            Assert.Equal(slownie, CLWartoscSlownie.WartoscSlownie(kwota, waluta));
        }

        [Fact]
        public void WezwanieDoZaplatyZPodglademIPonownymGenerowaniem()
        {
            // Adds a second currency with id 2, so the contractor can be switched to EUR.
            CLBaza.Wykonaj("INSERT INTO waluty VALUES (2, 'EUR')");
            // Empty account; amounts 100, -20 (kind K, FV/2) and 50.5, due 10, 9 and 8 days ago.
            FmRozliczenia f = ModulZListaSplat("", 100, -20, 50.5m);
            // These contractor changes are made after the module has opened, so ALFA is selected
            // and its list loaded again to pick them up.
            CLBaza.Wykonaj("UPDATE kontrahenci SET nr_waluty = 2, ulica_nr = 'Polna 3', kod = '30-001', miejscowosc = 'Kraków'");
            WybierzKontrahenta(f, "ALFA");
            Kliknij(f, "btWszystkie_Click");
            string[] podglady = new string[2];
            // Answer order: a dialog where btKorParagonow is clicked, then the demand window and
            // its preview. Next comes the demand window again with the reminder kind, a second
            // preview, and finally the demand window closing.
            ZOdpowiedziami(() => Kliknij(f, "tsbWezwanieDoZaplaty_Click"),
                korekty => Kontrolka<Button>(korekty, "btKorParagonow").PerformClick(),
                wezwanie =>
                {
                    Assert.Equal("Wezwanie do zapłaty", wezwanie.Text);
                    Kontrolka<RadioButton>(wezwanie, "rbPrzedprocesowe").Checked = true;
                    Kontrolka<Button>(wezwanie, "btGeneruj").PerformClick();
                },
                podglad => { podglady[0] = Kontrolka<TextBox>(podglad, "view").Text; podglad.Close(); },
                wezwanie =>
                {
                    Kontrolka<RadioButton>(wezwanie, "rbPrzypomnienie").Checked = true;
                    Kontrolka<Button>(wezwanie, "btGeneruj").PerformClick();
                },
                podglad => { podglady[1] = Kontrolka<TextBox>(podglad, "view").Text; podglad.Close(); },
                wezwanie => wezwanie.Close());
            string tekst = podglady[0];
            Assert.Contains("RodzajWezwania: Przedprocesowe wezwanie do zapłaty", tekst);
            // 150.50 is FV/1 plus FV/3 (100 + 50.50); the -20 document FV/2 is left out, as
            // asserted below.
            Assert.Contains("SlownieWartosc: sto pięćdziesiąt EUR 50/100", tekst);
            Assert.Contains("Nazwa: Firma Handlowa", tekst);
            Assert.Contains("Stopka: Brak wpłaty skutkuje skierowaniem sprawy do sądu.", tekst);
            Assert.Contains("Skrot: ALFA sp. z o.o.", tekst);
            Assert.Contains("Miejscowosc: Kraków", tekst);
            Assert.Contains("Waluta: EUR", tekst);
            // FV/1 was issued 14 days before its due date, which was 10 days ago, so 24 days ago;
            // the default ToString of the date must match the report text.
            Assert.Contains("Numer: FV/1" + Environment.NewLine + "DataWystawienia: " + DateTime.Today.AddDays(-24), tekst);
            // Zwloka 10 matches FV/1 being 10 days past due.
            Assert.Contains("KwotaZalegla: 100.00" + Environment.NewLine + "Zwloka: 10", tekst);
            Assert.DoesNotContain("FV/2", tekst);
            // The second generation uses the other kind, so both its title and its footer come
            // from the other annotation.
            Assert.Contains("RodzajWezwania: Przypomnienie o aktualnym zadłużeniu", podglady[1]);
            Assert.Contains("Stopka: Prosimy o terminową zapłatę.", podglady[1]);
        }

        [Fact]
        public void WezwanieWymagaListyIKontrahenta()
        {
            // A single kind-K document; the module opens on its first tab with no list loaded.
            int k = Kontrahent("ALFA");
            Dokument(k, "K/1", 10, rodzaj: 'K');
            FmRozliczenia f = OtworzModul();
            // The first attempt fails because no documents are listed.
            ZOdpowiedziami(() => Kliknij(f, "tsbWezwanieDoZaplaty_Click"), Odpowiedz(DialogResult.OK));
            // On tab 2, with all documents loaded but no contractor chosen, the second message
            // appears.
            Pole<TabControl>(f, "tcRozliczenia").SelectedIndex = 2;
            Kliknij(f, "btWszystkie_Click");
            ZOdpowiedziami(() => Kliknij(f, "tsbWezwanieDoZaplaty_Click"), Odpowiedz(DialogResult.OK));
            Assert.Equal(new[] { "Należy wybrać faktury, których wezwanie będzie dotyczyć.", "Brak wybranego kontrahenta." }, Komunikaty);
        }

        [Fact]
        public void PodgladOdrzucaNazwySpozaDefinicjiRaportu()
        {
            // Checks the report definition itself: a parameter name it does not define and a data
            // source name it does not define must both be refused.
            LocalReport raport = new LocalReport { ReportPath = "WezwanieDoZaplaty.rdlc" };
            Assert.Throws<ArgumentException>(() => raport.SetParameters(new ReportParameter("Inny", "x")));
            ReportViewer podglad = new ReportViewer();
            podglad.LocalReport.ReportPath = "WezwanieDoZaplaty.rdlc";
            // Rendering with this unknown data source name must throw on refresh.
            podglad.LocalReport.DataSources.Add(new ReportDataSource("dsInny", new object[0]));
            Assert.Throws<InvalidOperationException>(() => podglad.RefreshReport());
        }
    }
}
