/*
 * Keeps per-workstation settings as key=value lines in Rozliczenia.ini beside the program. Every
 * read parses the whole file again, so changes made by ZapiszKlucz or by hand take effect at once.
 * The typed properties fall back to defaults when a key is missing or cannot be parsed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelroTro.Ogolne
{
    /// <summary>
    /// Ustawienia stanowiska w pliku tekstowym obok programu (klucz=wartość w każdej linii).
    /// </summary>
    public static class CLConfig
    {
        public static string PlikUstawien = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rozliczenia.ini");

        private static Dictionary<string, string> Wczytaj()
        {
            Dictionary<string, string> ustawienia = new Dictionary<string, string>();
            if (File.Exists(PlikUstawien))
            {
                foreach (string linia in File.ReadAllLines(PlikUstawien))
                {
                    int i = linia.IndexOf('=');
                    // Lines without '=' or starting with it are skipped; only the first '=' splits
                    // the line, so a value may contain more '=' signs, and a repeated key keeps
                    // its last value.
                    if (i > 0) ustawienia[linia.Substring(0, i).Trim()] = linia.Substring(i + 1).Trim();
                }
            }
            return ustawienia;
        }

        public static string OdczytajWartosc(string klucz)
        {
            string wartosc;
            // A missing file or key gives an empty string, which the callers here treat as not
            // set.
            return Wczytaj().TryGetValue(klucz, out wartosc) ? wartosc : "";
        }

        public static void ZapiszKlucz(string klucz, string wartosc)
        {
            Dictionary<string, string> ustawienia = Wczytaj();
            ustawienia[klucz] = wartosc;
            // The file is rewritten from the parsed pairs, so blank lines, lines without a key and
            // repeated keys do not survive a save.
            File.WriteAllLines(PlikUstawien, ustawienia.Select(u => u.Key + "=" + u.Value));
        }

        private static int OdczytajLiczbe(string klucz, int domyslna)
        {
            int wartosc;
            return int.TryParse(OdczytajWartosc(klucz), out wartosc) ? wartosc : domyslna;
        }

        public static string PolaczenieBazy
        {
            get
            {
                string polaczenie = OdczytajWartosc("PolaczenieBazy");
                return polaczenie != "" ? polaczenie : "Host=localhost;Database=rozliczenia;Username=rozliczenia;Password=rozliczenia";
            }
        }

        public static int UzytkownikId { get { return OdczytajLiczbe("UzytkownikId", 1); } }

        public static int KasaPCID { get { return OdczytajLiczbe("KasaPCID", 0); } }
    }
}
