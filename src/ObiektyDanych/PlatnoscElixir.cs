/*
 * Collects invoices to be paid to one contractor and writes them as a single comma-separated
 * transfer line in an Elixir-O file. Invoices are added with DodajFaktureDoPrzelewu.
 * ZapiszPlikElixir then reads the company row, the head-office branch and the contractor, sums the
 * invoice amounts, builds the line from those values and writes it to a new time-stamped file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using SelroTro.Ogolne;

namespace SelroTro.ObiektyDanych
{
    public class DaneFakturyDoPrzelewu
    {
        public string NrFaktury { get; set; }
        public decimal WartoscPlatnosci { get; set; }
    }

    /// <summary>
    /// Przelew do kontrahenta za dodane faktury, zapisywany jako plik w formacie Elixir-O.
    /// </summary>
    public class PlatnoscElixir
    {
        private readonly int kontr_id;
        private readonly DateTime data;
        /// <summary>
        /// Kept in adding order, which is also the order of the invoice numbers in the transfer
        /// title.
        /// </summary>
        private readonly List<DaneFakturyDoPrzelewu> faktury = new List<DaneFakturyDoPrzelewu>();

        public PlatnoscElixir(int kontr_id, DateTime data)
        {
            this.kontr_id = kontr_id;
            this.data = data;
        }

        public void DodajFaktureDoPrzelewu(DaneFakturyDoPrzelewu faktura)
        {
            faktury.Add(faktura);
        }

        private static string Cyfry(string konto)
        {
            // Keeps only digits, so spaces, dashes and a letter country prefix are dropped from a
            // formatted account number.
            return new string(konto.Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// Tekst w wierszach po 35 znaków rozdzielonych '|' (najwyżej ile wierszy).
        /// </summary>
        private static string Wiersze(string tekst, int ile)
        {
            List<string> wiersze = new List<string>();
            // Example: a 40-character text with ile 1 gives its first 35 characters; with ile 2 it
            // gives those 35, a '|', and the last 5. An empty text gives an empty string.
            for (int i = 0; i < tekst.Length && wiersze.Count < ile; i += 35) wiersze.Add(tekst.Substring(i, Math.Min(35, tekst.Length - i)));
            return string.Join("|", wiersze);
        }

        private static string Pole(string tekst)
        {
            // Double quotes inside the text are removed, not escaped, before the value is wrapped
            // in quotes.
            return "\"" + tekst.Replace("\"", "") + "\"";
        }

        /// <summary>
        /// Zapisuje plik (Windows-1250, CRLF) w folderze z klucza FolderElixir, domyślnie obok programu.
        /// </summary>
        public void ZapiszPlikElixir()
        {
            DataRow firma = CLBaza.Zapytanie("SELECT * FROM dane_firmy").Rows[0];
            CLNFilia centrala = CLListaFilii.ZwrocSlownikIdFilia(false)[CLListaFilii.DajIdCentrali(false)];
            CLKontrahent kontrahent = CLKontrahent.ZaladujKontrahenta(kontr_id);
            string kontoNadawcy = Cyfry(centrala.Rachunek);
            string kontoOdbiorcy = Cyfry(kontrahent.NumerKonta);
            // With no invoices added, the amount is 0 and the title is just "Faktury: ".
            decimal kwota = faktury.Sum(f => f.WartoscPlatnosci);
            string tytul = "Faktury: " + string.Join(", ", faktury.Select(f => f.NrFaktury));

            // The amount goes in grosze with banker's rounding: 1234.565 becomes 123456.5 and
            // rounds to the even 123456. From a 26-digit account, characters 3 to 10 go into their
            // own field, while any other length leaves that field empty. Each name and address is
            // three lines of at most 35 characters joined by '|', and the title may take up to
            // four.
            string linia = string.Join(",", new[]
            {
                "110", data.ToString("yyyyMMdd"), ((long)Math.Round(kwota * 100)).ToString(),
                kontoNadawcy.Length == 26 ? kontoNadawcy.Substring(2, 8) : "", "0",
                Pole(kontoNadawcy), Pole(kontoOdbiorcy),
                Pole(Wiersze((string)firma["nazwa"], 1) + "|" + Wiersze((string)firma["ulica"], 1) + "|" + Wiersze(firma["kod"] + " " + firma["miasto"], 1)),
                Pole(Wiersze(kontrahent.Nazwa, 1) + "|" + Wiersze(kontrahent.Ulica_nr, 1) + "|" + Wiersze(kontrahent.Kod + " " + kontrahent.Miejscowosc, 1)),
                "0", kontoOdbiorcy.Length == 26 ? kontoOdbiorcy.Substring(2, 8) : "",
                Pole(Wiersze(tytul, 4)), Pole(""), Pole(""), Pole("51")
            });

            // CLConfig gives an empty string for a missing key, which falls back to the program's
            // folder; CreateDirectory does nothing when the folder already exists.
            string folder = CLConfig.OdczytajWartosc("FolderElixir");
            if (folder == "") folder = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(folder);
            // The contractor id and a millisecond timestamp give a new file name on each call.
            string plik = Path.Combine(folder, "elixir_" + kontr_id + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".txt");
            File.WriteAllText(plik, linia + "\r\n", Encoding.GetEncoding(1250));
        }
    }
}
