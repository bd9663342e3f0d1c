/*
 * Exposes global settings: the chosen branch held in memory, flags and an amount read from the
 * parametry table, and the workstation till id passed on from CLConfig. Each parameter property
 * runs a new query on every read, and a flag is true only for the exact text "T".
 */
using System;
using System.Globalization;

namespace SelroTro.Ogolne
{
    /// <summary>
    /// Parametry globalne: wybrana filia (ustawia ją program), parametry z tabeli parametry, kasa stanowiska z CLConfig.
    /// </summary>
    public static class CLOgolne
    {
        public static int AktualnieWybranaFilia { get; set; }

        private static string Parametr(string klucz)
        {
            return Convert.ToString(CLBaza.Skalar("SELECT wartosc FROM parametry WHERE klucz = @p0", klucz));
        }

        public static bool BlokadaSplatyKartaGotowka { get { return Parametr("BlokadaSplatyKartaGotowka") == "T"; } }

        public static decimal BlokadaSplatyKwota
        {
            get
            {
                decimal kwota;
                // Parsed with the invariant culture, so the decimal separator must be a dot; a
                // missing or unparsable value gives 0.
                return decimal.TryParse(Parametr("BlokadaSplatyKwota"), NumberStyles.Number, CultureInfo.InvariantCulture, out kwota) ? kwota : 0;
            }
        }

        public static bool AutomatyczneGenerowanieEliksir { get { return Parametr("AutomatyczneGenerowanieEliksir") == "T"; } }

        public static bool KasaPolcard { get { return Parametr("KasaPolcard") == "T"; } }

        public static int KasaPCID { get { return CLConfig.KasaPCID; } }
    }
}
