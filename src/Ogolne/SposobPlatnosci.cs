/*
 * Loads payment methods from sposoby_platnosci in three shapes: full records keyed by nr, names
 * with a leading "wszystkie" entry for a filter list, and the names of methods flagged posrednik =
 * 'T'. ZwrocSposobyPlatnosciRozliczenia builds on ZwrocSposobPlatnosci, while the intermediary
 * list runs its own query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelroTro.ObiektyDanych;

namespace SelroTro.Ogolne
{
    public static class SposobPlatnosci
    {
        public static Dictionary<int, CLSposobPlatnosci> ZwrocSposobPlatnosci()
        {
            Dictionary<int, CLSposobPlatnosci> slownik = new Dictionary<int, CLSposobPlatnosci>();
            foreach (DataRow r in CLBaza.Zapytanie("SELECT nr, nazwa, gotowka, karta_platnicza, aktualizacja_kasy FROM sposoby_platnosci ORDER BY nr").Rows)
            {
                // Each flag column keeps only its first character, so an empty or NULL value
                // throws here.
                slownik.Add((int)r["nr"], new CLSposobPlatnosci
                {
                    Nazwa = (string)r["nazwa"],
                    Gotowka = ((string)r["gotowka"])[0],
                    KartaPlatnicza = ((string)r["karta_platnicza"])[0],
                    AktualizacjaKasy = ((string)r["aktualizacja_kasy"])[0]
                });
            }
            return slownik;
        }

        /// <summary>
        /// Sposoby płatności do listy rozliczeń; pozycja 0 "wszystkie" jest pierwsza.
        /// </summary>
        public static Dictionary<int, string> ZwrocSposobyPlatnosciRozliczenia()
        {
            Dictionary<int, string> slownik = new Dictionary<int, string>();
            // Key 0 is taken by the "wszystkie" entry, so a payment method stored with nr 0 would
            // make Add throw.
            slownik.Add(0, "wszystkie");
            foreach (KeyValuePair<int, CLSposobPlatnosci> sp in ZwrocSposobPlatnosci())
            {
                slownik.Add(sp.Key, sp.Value.Nazwa);
            }
            return slownik;
        }

        /// <summary>
        /// Tylko sposoby płatności przez płatnika pośredniego (np. pobranie przez kuriera).
        /// </summary>
        public static Dictionary<int, string> ZwrocSlownikPosrednik()
        {
            Dictionary<int, string> slownik = new Dictionary<int, string>();
            // Rows whose posrednik is NULL or anything other than 'T' are left out.
            foreach (DataRow r in CLBaza.Zapytanie("SELECT nr, nazwa FROM sposoby_platnosci WHERE posrednik = 'T' ORDER BY nr").Rows)
            {
                slownik.Add((int)r["nr"], (string)r["nazwa"]);
            }
            return slownik;
        }
    }
}
