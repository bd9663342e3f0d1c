/*
 * Holds one repayment of a settlement document and moves it to and from the splaty table through
 * CLBaza, keeping the matching rozliczenia row in step. ZwrocSlownikSplat loads the repayments of
 * many documents in one query and groups them by wierz_id. ZapiszSplate inserts a new repayment
 * and adds its value to the document's paid amount, and UsunSplate marks a repayment deleted and
 * takes its value off again. ZapiszSplate needs CLUzytkownik.Uzytkownik to be set, and UsunSplate
 * needs Splata_id from a load or a save; both turn any exception into false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelroTro.Ogolne;

namespace SelroTro.ObiektyDanych
{
    public class CLSplata
    {
        public int Splata_id { get; set; }
        public decimal Wartosc { get; set; }
        public char Status { get; set; }
        public DateTime DataSplaty { get; set; }
        public int Uzyt_id { get; set; }
        public int NrSposobuPlatnosci { get; set; }
        public char Import { get; set; }

        public CLSplata(decimal wartosc, char status, DateTime data)
        {
            Wartosc = wartosc;
            Status = status;
            DataSplaty = data;
            // A repayment built here counts as not imported ('N'); ZwrocSlownikSplat overwrites
            // this from the import column.
            Import = 'N';
        }

        /// <summary>
        /// Spłaty dokumentów (także skasowane, status 'S') wg id rozliczenia.
        /// </summary>
        public static Dictionary<int, List<CLSplata>> ZwrocSlownikSplat(List<int> lista_id)
        {
            Dictionary<int, List<CLSplata>> slownik = new Dictionary<int, List<CLSplata>>();
            // ANY(@p0) matches against the whole id array in one query, and an empty list gives no
            // rows and an empty dictionary; ordering by splata_id keeps each document's list in
            // ascending id order.
            DataTable tabela = CLBaza.Zapytanie("SELECT * FROM splaty WHERE wierz_id = ANY(@p0) ORDER BY splata_id", lista_id.ToArray());
            foreach (DataRow r in tabela.Rows)
            {
                // The casts expect non-null columns, and status and import keep only their first
                // character, so a NULL or empty text in them throws here.
                CLSplata splata = new CLSplata((decimal)r["wartosc"], ((string)r["status"])[0], (DateTime)r["data_splaty"])
                {
                    Splata_id = (int)r["splata_id"],
                    Uzyt_id = (int)r["uzyt_id"],
                    NrSposobuPlatnosci = (int)r["nr_sposobu_platnosci"],
                    Import = ((string)r["import"])[0]
                };
                int wierz_id = (int)r["wierz_id"];
                // A document with no repayments gets no key, so callers must look it up with
                // ContainsKey or TryGetValue.
                if (!slownik.ContainsKey(wierz_id)) slownik.Add(wierz_id, new List<CLSplata>());
                slownik[wierz_id].Add(splata);
            }
            return slownik;
        }

        /// <summary>
        /// Zapisuje spłatę bieżącego użytkownika i oznacza dokument jako spłacony w całości ('T') lub częściowo ('C').
        /// </summary>
        public bool ZapiszSplate(int wierz_id, decimal kurs, bool calkowita, int nrSposobu)
        {
            try
            {
                // Both statements run in one command with the same parameters: ExecuteScalar
                // returns the insert's RETURNING splata_id, and the update adds the same @p1 to
                // splacona_kwota; @p5 is used only by the update, which is why the insert's list
                // skips from @p4 to @p6.
                Splata_id = Convert.ToInt32(CLBaza.Skalar(
                    "INSERT INTO splaty (wierz_id, wartosc, data_splaty, status, uzyt_id, nr_sposobu_platnosci, kurs) " +
                    "VALUES (@p0, @p1, @p2, @p3, @p4, @p6, @p7) RETURNING splata_id; " +
                    "UPDATE rozliczenia SET splacona_kwota = splacona_kwota + @p1, splacona = @p5, data_splaty = @p2 WHERE wierz_id = @p0",
                    wierz_id, Wartosc, DataSplaty, Status, CLUzytkownik.Uzytkownik.Uzyt_id, calkowita ? "T" : "C", nrSposobu, kurs));
                // These are set only after the database call succeeds, so after a failure the
                // object keeps its earlier user and method.
                Uzyt_id = CLUzytkownik.Uzytkownik.Uzyt_id;
                NrSposobuPlatnosci = nrSposobu;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Oznacza spłatę jako skasowaną ('S') i nadaje dokumentowi podany status spłaty oraz datę ostatniej
        /// pozostałej spłaty; spłata już skasowana niczego nie zmienia.
        /// </summary>
        public bool UsunSplate(int wierz_id, char splacona)
        {
            try
            {
                // The CTE marks the repayment 'S' only if it is not already deleted, and EXISTS
                // (SELECT 1 FROM s) lets the rozliczenia update run only when that happened, so a
                // repeated call subtracts nothing. The date subquery excludes @p0 explicitly
                // because in PostgreSQL it sees splaty as it was before the CTE's update in the
                // same statement; with no other repayment left, data_splaty becomes NULL.
                CLBaza.Wykonaj(
                    "WITH s AS (UPDATE splaty SET status = 'S' WHERE splata_id = @p0 AND status <> 'S' RETURNING splata_id) " +
                    "UPDATE rozliczenia SET splacona_kwota = splacona_kwota - @p2, splacona = @p3, data_splaty = (SELECT data_splaty FROM splaty " +
                    "WHERE wierz_id = @p1 AND status <> 'S' AND splata_id <> @p0 ORDER BY splata_id DESC LIMIT 1) WHERE wierz_id = @p1 AND EXISTS (SELECT 1 FROM s)",
                    Splata_id, wierz_id, Wartosc, splacona);
                // True is also returned when nothing changed because the repayment was already
                // deleted.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
