/*
 * Reads small lookup tables into dictionaries keyed by their database id: the annotation texts of
 * one kind, and the currency names by number. Each call runs a new query through CLBaza, so
 * nothing is cached between calls.
 */
using System.Collections.Generic;
using System.Data;
using SelroTro.ObiektyDanych;

namespace SelroTro.Ogolne
{
    public static class Adnotacje
    {
        /// <summary>
        /// Adnotacje (np. stopki wezwań: PPW przedprocesowe, POZ przypomnienie) danego rodzaju w kolejności zapisu.
        /// </summary>
        public static Dictionary<int, CLAdnotacja> ZwrocAdnotacjeRodzaj(string rodzaj)
        {
            Dictionary<int, CLAdnotacja> slownik = new Dictionary<int, CLAdnotacja>();
            foreach (DataRow r in CLBaza.Zapytanie("SELECT adnotacja_id, tekst FROM adnotacje WHERE rodzaj = @p0 ORDER BY adnotacja_id", rodzaj).Rows)
            {
                slownik.Add((int)r["adnotacja_id"], new CLAdnotacja { Tekst = (string)r["tekst"] });
            }
            return slownik;
        }
    }

    public static class Waluty
    {
        public static Dictionary<int, string> ZwrocNazwyWalut()
        {
            Dictionary<int, string> slownik = new Dictionary<int, string>();
            // Without ORDER BY, the rows come in whatever order the database returns them, and a
            // repeated nr_waluty would make Add throw.
            foreach (DataRow r in CLBaza.Zapytanie("SELECT nr_waluty, nazwa FROM waluty").Rows)
            {
                slownik.Add((int)r["nr_waluty"], (string)r["nazwa"]);
            }
            return slownik;
        }
    }
}
