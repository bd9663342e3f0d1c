/*
 * Represents one settlement row and moves pages of such rows as text. WczytajWierzytelnosci builds
 * a parameterised query from the filters, pages it by the sort field and wierz_id, and turns each
 * row into a '|'-separated string through ZapiszPole; the string[] constructor reads the split
 * fields back by position, so Kolumny and the indices there must stay in step. Static helpers keep
 * a kontrahent's overpayments in nadplaty, look up paid status and set transport numbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using SelroTro.Ogolne;

namespace SelroTro.ObiektyDanych
{
    /// <summary>
    /// Rozliczenie (wierzytelność, zobowiązanie, płatność kartą, kaucja, płatnik pośredni) jednego dokumentu.
    /// </summary>
    public class CLRozliczenia
    {
        public enum RodzajRozliczenia { Wierzytelnosci, Zobowiazania, KartyPlatnicze, Kaucje, PlatnikPosredni }

        /// <summary>
        /// Kod rodzaju rozliczenia zapisany w kolumnie rozliczenia.rodzaj.
        /// </summary>
        public static char KodRodzaju(RodzajRozliczenia rodzaj)
        {
            // Indexes the letter string by the enum value: Wierzytelnosci (0) gives 'W',
            // PlatnikPosredni (4) gives 'P'; a new enum member without a letter would throw
            // IndexOutOfRangeException.
            return "WZKUP"[(int)rodzaj];
        }

        /// <summary>
        /// Gotowka i Gotówka to spłata gotówką (Wszystkie), PolCard to pozostałe sposoby (Przelew).
        /// </summary>
        public enum RodzajSplaty { Wszystkie, Gotówka = Wszystkie, Gotowka = Wszystkie, Przelew, PolCard = Przelew, KartaPlatnicza }

        public enum KolumnyRozliczenia
        {
            NumerDok, NumerPrzewozowy, Doksp_id, FaktDostawcy, Skrot, Nip, Fiks, Wartosc, DataWystawienia, TerminPlatnosci,
            Netto, Vat, Zwloka, Splacono, Zaleglosc, DataSplaty, SposobPlatnosci, Import, Oddzial, Uwagi, Uzytkownik, NumerDokumentuPowiazanego
        }

        public int Wierz_id { get; set; }
        public string Rodzaj_Dok { get; set; }
        public int Doksp_id { get; set; }
        public string NumerDok { get; set; }
        public string FaktDostawcy { get; set; }
        public string NumerPrzewozowy { get; set; }
        public int Kontr_id { get; set; }
        public string Skrot { get; set; }
        public string Nip { get; set; }
        public string Konto_FK { get; set; }
        public int Filia_id { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime TerminPlatnosci { get; set; }
        public DateTime DataSplaty { get; set; }
        public decimal Wartosc { get; set; }
        public decimal WartoscPLN { get; set; }
        public decimal Kurs { get; set; }
        public decimal Netto { get; set; }
        public decimal Vat { get; set; }
        public decimal Splacona_kwota { get; set; }
        public bool Splacona { get; set; }
        public int NrSposobuPlatnosci { get; set; }
        public string Uwagi { get; set; }
        public string NumerDokumentuPowiazanego { get; set; }
        public List<CLSplata> ListaSplat { get; set; }

        /// <summary>
        /// Twenty-five fields, positions 0 to 24 of the string[] constructor. A missing data_splaty
        /// becomes date 0001-01-01 so its Ticks still parse, and the final exists() tells whether
        /// any splaty rows exist.
        /// </summary>
        private const string Kolumny =
            "r.wierz_id, r.rodzaj_dok, r.doksp_id, r.numer, r.nr_fakt_dostawcy, r.numer_przewozowy, r.kontr_id, k.skrot, k.nip, k.konto_fk, " +
            "r.filia_id, r.data_wystawienia, r.termin_platnosci, coalesce(r.data_splaty, date '0001-01-01'), r.wartosc, r.wartosc_pln, r.kurs, " +
            "r.netto, r.vat, r.splacona_kwota, r.splacona, r.nr_sposobu_platnosci, r.uwagi, r.numer_dok_powiazanego, " +
            "exists(SELECT 1 FROM splaty s WHERE s.wierz_id = r.wierz_id)";

        /// <summary>
        /// Pola, według których lista może być sortowana (UstawPoleSort), i ich wyrażenia w zapytaniu.
        /// </summary>
        private static readonly Dictionary<string, string> PolaSortowania = new Dictionary<string, string>
        {
            { "", "''" }, { "numer", "r.numer" }, { "nr_fakt_dostawcy", "r.nr_fakt_dostawcy" },
            { "data_wystawienia", "r.data_wystawienia" }, { "termin_platnosci", "r.termin_platnosci" },
            { "data_splaty", "coalesce(CASE WHEN r.splacona = 'T' THEN r.data_splaty END, date '0001-01-01')" }, { "kontr_skrot", "k.skrot" },
            { "kontr_fiks", "k.konto_fk" }, { "kontr_nip", "k.nip" }, { "numer_przewozowy", "r.numer_przewozowy" }
        };

        /// <summary>
        /// Odczytuje wiersz zapisany przez WczytajWierzytelnosci.
        /// </summary>
        public CLRozliczenia(string[] p)
        {
            // Text fields are unescaped with Uri.UnescapeDataString, undoing ZapiszPole's %25 and
            // %7C; numbers use the invariant culture and dates are Ticks, as ZapiszPole writes
            // them.
            Func<int, string> t = i => Uri.UnescapeDataString(p[i]);
            Func<int, decimal> d = i => decimal.Parse(p[i], CultureInfo.InvariantCulture);
            Wierz_id = int.Parse(p[0]);
            Rodzaj_Dok = t(1);
            Doksp_id = int.Parse(p[2]);
            NumerDok = t(3);
            FaktDostawcy = t(4);
            NumerPrzewozowy = t(5);
            Kontr_id = int.Parse(p[6]);
            Skrot = t(7);
            Nip = t(8);
            Konto_FK = t(9);
            Filia_id = int.Parse(p[10]);
            DataWystawienia = new DateTime(long.Parse(p[11]));
            TerminPlatnosci = new DateTime(long.Parse(p[12]));
            DataSplaty = new DateTime(long.Parse(p[13]));
            Wartosc = d(14);
            WartoscPLN = d(15);
            Kurs = d(16);
            Netto = d(17);
            Vat = d(18);
            Splacona_kwota = d(19);
            // Only 'T' counts as paid; 'C' or 'N' leave Splacona false.
            Splacona = p[20] == "T";
            NrSposobuPlatnosci = int.Parse(p[21]);
            Uwagi = t(22);
            NumerDokumentuPowiazanego = t(23);
            // ListaSplat is an empty list when splaty exist and null when none do; the payments
            // themselves are not loaded here.
            ListaSplat = p[24] == "T" ? new List<CLSplata>() : null;
        }

        /// <summary>
        /// Nadpłata kontrahenta jako pozycja, na którą wystawia się dokument kasowy.
        /// </summary>
        public CLRozliczenia(CLKontrahent kontrahent, decimal wartosc)
        {
            // Only the fields of an overpayment line are filled; at rate 1 its PLN value equals
            // wartosc, and the rest keep their defaults.
            Kontr_id = kontrahent.Kontr_id;
            Skrot = kontrahent.Skrot;
            Wartosc = wartosc;
            WartoscPLN = wartosc;
            Kurs = 1;
            Rodzaj_Dok = "";
            NumerDok = "Nadpłata";
            FaktDostawcy = "";
        }

        private static string ZapiszPole(object wartosc)
        {
            // Dates become ticks, decimals invariant text and flags T/N before the text rule,
            // which escapes % before | so the %7C it adds is not escaped again: "A|B%" becomes
            // "A%7CB%25". DBNull converts to an empty string.
            if (wartosc is DateTime) return ((DateTime)wartosc).Ticks.ToString();
            if (wartosc is decimal) return ((decimal)wartosc).ToString(CultureInfo.InvariantCulture);
            if (wartosc is bool) return (bool)wartosc ? "T" : "N";
            return Convert.ToString(wartosc).Replace("%", "%25").Replace("|", "%7C");
        }

        /// <summary>
        /// Strona rozliczeń jako wiersze pól rozdzielonych '|'. Stronicowanie po (poleSort, id):
        /// lPrawy - do ile wierszy za (wart_sort, dok_id) rosnąco, od początku gdy wart_sort jest pusta;
        /// !lPrawy - do ile wierszy przed nim malejąco, a z ostatnia ile ostatnich wierszy malejąco.
        /// </summary>
        public static string[] WczytajWierzytelnosci(int dok_id, string poleSort, string wart_sort, bool lPrawy, char rodzaj, int ile,
            int kontr_id, char splacona, bool przeterminowane, int[] filie, bool splacone_czesciowe, int sposob_plat, bool ostatnia,
            string filtr, string dataOd, string dataDo)
        {
            // PolaSortowania acts as a whitelist: only its fixed expressions are spliced into the
            // SQL, and an unknown poleSort throws KeyNotFoundException before any query.
            string pole = PolaSortowania[poleSort];
            // True for data_wystawienia, data_splaty and termin_platnosci.
            bool poleDaty = poleSort.StartsWith("data") || poleSort.StartsWith("termin");
            List<object> parametry = new List<object>();
            // Each call stores a value and returns its placeholder, numbered in call order: first
            // "@p0", then "@p1".
            Func<object, string> P = v => { parametry.Add(v); return "@p" + (parametry.Count - 1); };

            StringBuilder sql = new StringBuilder("SELECT " + Kolumny + " FROM rozliczenia r JOIN kontrahenci k ON k.kontr_id = r.kontr_id");
            // The filie array goes as a single parameter compared with ANY.
            sql.Append(" WHERE r.rodzaj = " + P(rodzaj) + " AND r.filia_id = ANY(" + P(filie) + ")");
            if (kontr_id != 0) sql.Append(" AND r.kontr_id = " + P(kontr_id));
            // 'N' keeps everything not fully paid, including 'C'; any other value asks for paid
            // rows, widened to 'C' by splacone_czesciowe.
            if (splacona == 'N') sql.Append(" AND r.splacona <> 'T'");
            else sql.Append(splacone_czesciowe ? " AND r.splacona IN ('T', 'C')" : " AND r.splacona = 'T'");
            if (przeterminowane) sql.Append(" AND r.termin_platnosci < current_date");
            // -1 returns no rows, 0 applies no payment-method filter.
            if (sposob_plat == -1) sql.Append(" AND false");
            if (sposob_plat > 0) sql.Append(" AND r.nr_sposobu_platnosci = " + P(sposob_plat));
            // The text filter is a case-insensitive prefix match on a non-date sort field, e.g.
            // kontr_skrot with "ab" keeps skrot values starting with AB.
            if (!string.IsNullOrEmpty(filtr) && poleSort != "" && !poleDaty)
                sql.Append(" AND starts_with(upper(" + pole + "), upper(" + P(filtr) + "))");
            // Date limits are parsed with the current culture and are inclusive.
            if (poleDaty && !string.IsNullOrEmpty(dataOd)) sql.Append(" AND " + pole + " >= " + P(DateTime.Parse(dataOd)));
            if (poleDaty && !string.IsNullOrEmpty(dataDo)) sql.Append(" AND " + pole + " <= " + P(DateTime.Parse(dataDo)));

            if (!ostatnia && !string.IsNullOrEmpty(wart_sort))
            {
                // For a date field wart_sort holds Ticks as ZapiszPole writes them and is cut to
                // the date; with no sort field the value is '' so paging runs on wierz_id alone.
                object wartosc = poleDaty ? (object)new DateTime(long.Parse(wart_sort)).Date : (poleSort == "" ? "" : wart_sort);
                // The row comparison (field, wierz_id) against (value, dok_id) resumes past the
                // boundary row even when field values repeat; dok_id must be that row's wierz_id.
                sql.Append(" AND (" + pole + ", r.wierz_id) " + (lPrawy ? ">" : "<") + " (" + P(wartosc) + (poleDaty ? "::date" : "::text") + ", " + P(dok_id) + ")");
            }
            // Descending order for !lPrawy puts the rows nearest the boundary first, so the caller
            // receives that page reversed; with ostatnia there is no boundary and it yields the
            // last ile rows.
            string kierunek = lPrawy ? "" : " DESC";
            sql.Append(" ORDER BY " + pole + kierunek + ", r.wierz_id" + kierunek + " LIMIT " + P(ile));

            DataTable tabela = CLBaza.Zapytanie(sql.ToString(), parametry.ToArray());
            return tabela.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(ZapiszPole))).ToArray();
        }

        /// <summary>
        /// Otwarta nadpłata kontrahenta.
        /// </summary>
        public static decimal ZwrocNadplateKontrahenta(int kontr_id)
        {
            // Sums only open ('N') rows; 0 when there are none.
            return Convert.ToDecimal(CLBaza.Skalar("SELECT coalesce(sum(wartosc), 0) FROM nadplaty WHERE kontr_id = @p0 AND status = 'N'", kontr_id));
        }

        /// <summary>
        /// Stores Kontr_id and Wartosc as a new open overpayment without closing earlier ones.
        /// </summary>
        public void ZapiszNadplateKontrahenta()
        {
            CLBaza.Wykonaj("INSERT INTO nadplaty (kontr_id, wartosc, status) VALUES (@p0, @p1, 'N')", Kontr_id, Wartosc);
        }

        /// <summary>
        /// 'N' - otwarta nadpłata o podanej wartości, 'T' - nadpłata rozliczona.
        /// </summary>
        public static void AktualizujNadplateKontr(int kontr_id, decimal wartosc, char status)
        {
            // Closes every open overpayment of the kontrahent, then opens one with wartosc only
            // for status 'N': open 30 and 20 with (15, 'N') leave a single open 15, while 'T'
            // leaves none.
            CLBaza.Wykonaj("UPDATE nadplaty SET status = 'T' WHERE kontr_id = @p0 AND status = 'N'; " +
                           "INSERT INTO nadplaty (kontr_id, wartosc, status) SELECT @p0, @p1, 'N' WHERE @p2 = 'N'", kontr_id, wartosc, status);
        }

        public static string SprawdzCzySplacone(string numer)
        {
            // Matches either the document number or the supplier invoice number, taking the lowest
            // wierz_id; "N" when no row matches.
            object splacona = CLBaza.Skalar("SELECT splacona FROM rozliczenia WHERE numer = @p0 OR nr_fakt_dostawcy = @p0 ORDER BY wierz_id LIMIT 1", numer);
            return splacona == null ? "N" : (string)splacona;
        }

        public static bool ZapiszNumerPrzewozowy(int[] lista, string numer)
        {
            // Any exception becomes false without its details; an empty list updates nothing and
            // returns true.
            try
            {
                CLBaza.Wykonaj("UPDATE rozliczenia SET numer_przewozowy = @p1 WHERE wierz_id = ANY(@p0)", lista, numer);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
