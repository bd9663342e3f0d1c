/*
 * Loads all user ids with their names into a dictionary, running a new query on each call; without
 * ORDER BY, the order follows whatever the database returns.
 */
using System.Collections.Generic;
using System.Data;

namespace SelroTro.Ogolne
{
    public static class Uzytkownicy
    {
        public static Dictionary<int, string> ZwrocUzytkownikow()
        {
            Dictionary<int, string> slownik = new Dictionary<int, string>();
            foreach (DataRow r in CLBaza.Zapytanie("SELECT uzyt_id, nazwa FROM uzytkownicy").Rows)
            {
                slownik.Add((int)r["uzyt_id"], (string)r["nazwa"]);
            }
            return slownik;
        }
    }
}
