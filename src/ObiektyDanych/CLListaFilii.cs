/*
 * Caches the filie table in a static dictionary loaded on first use and reloaded only on request,
 * and takes the central filia's id from the same load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelroTro.Ogolne;

namespace SelroTro.ObiektyDanych
{
    /// <summary>
    /// Słowniki filii; odswiez = false korzysta z listy wczytanej wcześniej.
    /// </summary>
    public static class CLListaFilii
    {
        private static Dictionary<int, CLNFilia> filie;
        private static int idCentrali;

        private static void Wczytaj(bool odswiez)
        {
            // A refresh builds a new dictionary, so dictionaries returned earlier keep their old
            // content.
            if (filie != null && !odswiez) return;
            filie = new Dictionary<int, CLNFilia>();
            foreach (DataRow r in CLBaza.Zapytanie("SELECT filia_id, skrot, nazwa, rachunek, centrala FROM filie ORDER BY filia_id").Rows)
            {
                CLNFilia filia = new CLNFilia { Filia_id = (int)r["filia_id"], Skrot = (string)r["skrot"], Nazwa = (string)r["nazwa"], Rachunek = (string)r["rachunek"] };
                // A duplicated filia_id makes Add throw.
                filie.Add(filia.Filia_id, filia);
                // Rows come in filia_id order, so when several are marked centrala the highest id
                // wins; with none ever marked idCentrali stays 0.
                if ((bool)r["centrala"]) idCentrali = filia.Filia_id;
            }
        }

        public static Dictionary<int, CLNFilia> ZwrocSlownikIdFilia(bool odswiez)
        {
            Wczytaj(odswiez);
            return filie;
        }

        /// <summary>
        /// Filie widoczne dla użytkownika (wszystkie).
        /// </summary>
        public static Dictionary<int, CLNFilia> ZwrocSlownikIdFilia(bool odswiez, CLUzytkownik uzytkownik)
        {
            // The user argument is not used; every filia is returned.
            return ZwrocSlownikIdFilia(odswiez);
        }

        public static Dictionary<int, string> ZwrocSlownikIdSkrot()
        {
            Dictionary<int, string> slownik = new Dictionary<int, string>();
            // Reads the cache without refreshing and returns a new id-to-skrot dictionary.
            foreach (CLNFilia filia in ZwrocSlownikIdFilia(false).Values)
            {
                slownik.Add(filia.Filia_id, filia.Skrot);
            }
            return slownik;
        }

        public static int DajIdCentrali(bool odswiez)
        {
            Wczytaj(odswiez);
            return idCentrali;
        }
    }
}
