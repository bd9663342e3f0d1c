/*
 * Writes an amount in Polish words for payment documents: the whole part in words, then the
 * currency name, then the grosze as two digits over 100. Slownie splits the whole number into
 * three-digit groups from billions down. It spells each group from the fixed word tables and picks
 * the declined group name with Odmiana. WartoscSlownie also declines "złoty" for PLN and puts
 * "minus" before negative amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelroTro.Ogolne
{
    /// <summary>
    /// Kwota słownie, jak na przelewie i wezwaniu do zapłaty: złote (lub waluta podana nazwą) i grosze jako NN/100.
    /// </summary>
    public class CLWartoscSlownie
    {
        private static readonly string[] Jednosci = { "", "jeden", "dwa", "trzy", "cztery", "pięć", "sześć", "siedem", "osiem", "dziewięć",
            "dziesięć", "jedenaście", "dwanaście", "trzynaście", "czternaście", "piętnaście", "szesnaście", "siedemnaście", "osiemnaście", "dziewiętnaście" };
        private static readonly string[] Dziesiatki = { "", "", "dwadzieścia", "trzydzieści", "czterdzieści", "pięćdziesiąt", "sześćdziesiąt",
            "siedemdziesiąt", "osiemdziesiąt", "dziewięćdziesiąt" };
        private static readonly string[] Setki = { "", "sto", "dwieście", "trzysta", "czterysta", "pięćset", "sześćset", "siedemset", "osiemset", "dziewięćset" };
        /// <summary>
        /// There is one row per power of 1000, indexed by the exponent, and row 0 is empty so units
        /// get no group name; the whole part is covered up to 999 999 999 999.
        /// </summary>
        private static readonly string[][] Rzedy =
        {
            new[] { "", "", "" }, new[] { "tysiąc", "tysiące", "tysięcy" }, new[] { "milion", "miliony", "milionów" }, new[] { "miliard", "miliardy", "miliardów" }
        };

        /// <summary>
        /// Forma rzeczownika po liczbie: 1 - pierwsza, 2-4 (bez 12-14) - druga, pozostałe - trzecia.
        /// </summary>
        private static string Odmiana(long liczba, string[] formy)
        {
            if (liczba == 1) return formy[0];
            long reszta = liczba % 100;
            // Example: 22 ends in 2 and is not 12 to 14, so it takes "tysiące"; 12 and 25 take
            // "tysięcy"; 101 also takes the third form, since only exactly 1 takes the first.
            return reszta % 10 >= 2 && reszta % 10 <= 4 && (reszta < 12 || reszta > 14) ? formy[1] : formy[2];
        }

        private static string Slownie(long liczba)
        {
            if (liczba == 0) return "zero";
            List<string> slowa = new List<string>();
            for (int rzad = Rzedy.Length - 1; rzad >= 0; rzad--)
            {
                // Example for 2015: the group at exponent 1 is 2, giving "dwa tysiące", and at
                // exponent 0 it is 15, giving "piętnaście". A thousands group of 1 gives "jeden
                // tysiąc".
                long grupa = liczba / (long)Math.Pow(1000, rzad) % 1000;
                if (grupa == 0) continue;
                slowa.Add(Setki[grupa / 100]);
                // Numbers under 20 have their own words; from 20 up, the tens word is followed by
                // the units word, which is empty for round tens and is filtered out by the join.
                slowa.Add(grupa % 100 < 20 ? Jednosci[grupa % 100] : Dziesiatki[grupa % 100 / 10]);
                if (grupa % 100 >= 20) slowa.Add(Jednosci[grupa % 10]);
                slowa.Add(Odmiana(grupa, Rzedy[rzad]));
            }
            return string.Join(" ", slowa.Where(s => s != ""));
        }

        public static string WartoscSlownie(decimal kwota, string waluta)
        {
            decimal wartosc = Math.Round(Math.Abs(kwota), 2);
            long calosc = (long)Math.Truncate(wartosc);
            // Rounding comes first, to even: 12.345 becomes 12.34 and gives 34 grosze.
            int grosze = (int)((wartosc - calosc) * 100);
            // Any other currency text is used exactly as given and is not declined; for example,
            // 2.50 PLN gives "dwa złote 50/100".
            string nazwa = waluta == "PLN" ? Odmiana(calosc, new[] { "złoty", "złote", "złotych" }) : waluta;
            return (kwota < 0 ? "minus " : "") + Slownie(calosc) + " " + nazwa + " " + grosze.ToString("00") + "/100";
        }
    }
}
