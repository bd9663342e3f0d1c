/*
 * Checks and issues cash documents against a kasa register and keeps its balance in step. Every
 * operation first resolves the kasa through KasaFilii: the workstation kasa when one exists, else
 * the lowest kasa_id of the filia. Wystaw keeps one open document per series in a static
 * dictionary, adds a line for each payment and moves the balance up for KP series and down for KW
 * series; the public Wystaw methods only pick the series, sign and filia.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SelroTro.Ogolne;

namespace SelroTro.ObiektyDanych
{
    public class CLKasaKomunikat
    {
        public bool Status { get; set; }
        public string Komunikat { get; set; }
    }

    public class CLKasaWew
    {
        public int KasaId { get; set; }
        public int FiliaId { get; set; }

        /// <summary>
        /// Kasa stanowiskowa o podanym id (z ustawień stanowiska) albo null.
        /// </summary>
        public static CLKasaWew ZwrocKaseDlaPC(int kasa_id)
        {
            // null here means no kasy row has that id, which makes KasaFilii fall back to the
            // filia's kasa.
            object filia = CLBaza.Skalar("SELECT filia_id FROM kasy WHERE kasa_id = @p0", kasa_id);
            return filia == null ? null : new CLKasaWew { KasaId = kasa_id, FiliaId = (int)filia };
        }
    }

    /// <summary>
    /// Dokumenty kasowe: KP (wpłata) i KW (wypłata), także w formie rozliczenia płatności kartami.
    /// </summary>
    public static class CLKasa
    {
        /// <summary>
        /// Maps a series (KP, KW, KPK, KWK) to the dok_id of its open document; being static, it is
        /// shared by all callers until a pierwszy call replaces the entry.
        /// </summary>
        private static readonly Dictionary<string, int> otwarteDokumenty = new Dictionary<string, int>();

        /// <summary>
        /// Kasa, w której powstają dokumenty: stanowiskowa, a bez niej pierwsza kasa filii.
        /// </summary>
        private static object KasaFilii(int filia_id)
        {
            CLKasaWew kasaPC = CLKasaWew.ZwrocKaseDlaPC(CLOgolne.KasaPCID);
            // Callers read a DBNull result as no kasa; min() returns NULL when the filia has no
            // kasy rows.
            return kasaPC != null ? kasaPC.KasaId : CLBaza.Skalar("SELECT min(kasa_id) FROM kasy WHERE filia_id = @p0", filia_id);
        }

        public static CLKasaKomunikat SprawdzCzyMoznaWystawicDokGotowkowy(int nrSposobuPlatnosci)
        {
            CLSposobPlatnosci sposob;
            // An unknown payment number fails the same way as one whose Gotowka flag is not 'T';
            // the kasa check runs only after this passes.
            if (!SposobPlatnosci.ZwrocSposobPlatnosci().TryGetValue(nrSposobuPlatnosci, out sposob) || sposob.Gotowka != 'T')
            {
                return new CLKasaKomunikat { Status = false, Komunikat = "sposób płatności nie jest gotówkowy" };
            }
            if (KasaFilii(CLOgolne.AktualnieWybranaFilia) is DBNull)
            {
                return new CLKasaKomunikat { Status = false, Komunikat = "brak kasy stanowiskowej i kasy w bieżącej filii" };
            }
            return new CLKasaKomunikat { Status = true, Komunikat = "" };
        }

        public static CLKasaKomunikat SprawdzCzyKwNieSpowodujeStanuUjemnegoKasy(int filia_id, decimal kwota)
        {
            object stan = CLBaza.Skalar("SELECT stan FROM kasy WHERE kasa_id = @p0", KasaFilii(filia_id));
            // Fails only when the balance is strictly below the amount, reporting both at two
            // decimals: stan 100.00 with kwota 150.00 fails, kwota 100.00 passes, and a null
            // result passes too.
            if (stan != null && (decimal)stan < kwota)
            {
                return new CLKasaKomunikat
                {
                    Status = false,
                    Komunikat = String.Format("Stan kasy ({0:0.00}) nie pozwala wypłacić {1:0.00}.", (decimal)stan, kwota)
                };
            }
            return new CLKasaKomunikat { Status = true, Komunikat = "" };
        }

        /// <summary>
        /// pierwszy otwiera nowy dokument serii (numer seria/kolejny/rok), każde wywołanie dodaje do niego pozycję
        /// i zmienia stan kasy o kwotę ze znakiem; zwraca numer dokumentu, a bez kasy nie wystawia niczego i zwraca "".
        /// </summary>
        private static string Wystaw(string seria, int znak, int doksp_id, string numer, decimal kwota, int uzyt_id, int kontr_id, bool pierwszy, bool aktPov, int filia_id)
        {
            object kasa = KasaFilii(filia_id);
            // Checked before the open-document lookup, so without a kasa nothing is written even
            // if a document of the series is still open.
            if (kasa is DBNull) return "";
            // A new header is made when the caller asks for it or the series has none open. Its
            // numer is series/count+1/year over this year's documents of the series: with two KP
            // documents already, the new one is KP/3/ followed by the year.
            if (pierwszy || !otwarteDokumenty.ContainsKey(seria))
            {
                otwarteDokumenty[seria] = Convert.ToInt32(CLBaza.Skalar(
                    "INSERT INTO dokumenty_kasowe (seria, numer, kasa_id, filia_id, kontr_id, uzyt_id) " +
                    "SELECT @p0, @p0 || '/' || (count(*) + 1) || '/' || extract(year FROM current_date), @p1, @p2, @p3, @p4 " +
                    "FROM dokumenty_kasowe WHERE seria = @p0 AND extract(year FROM data) = extract(year FROM current_date) RETURNING dok_id",
                    seria, kasa, filia_id, kontr_id, uzyt_id));
            }
            int dok_id = otwarteDokumenty[seria];
            // One round trip: the leading SELECT supplies the returned number, then the line is
            // added, the header total grows by kwota whatever the sign, and the kasa stored on the
            // header changes by znak * kwota, so a KW of 50 lowers it by 50.
            return (string)CLBaza.Skalar(
                "SELECT numer FROM dokumenty_kasowe WHERE dok_id = @p0; " +
                "INSERT INTO dokumenty_kasowe_poz (dok_id, doksp_id, numer, kwota, uzyt_id, kontr_id, filia_id, akt_pov) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7); " +
                "UPDATE dokumenty_kasowe SET wartosc = wartosc + @p3 WHERE dok_id = @p0; " +
                "UPDATE kasy SET stan = stan + @p8 * @p3 WHERE kasa_id = (SELECT kasa_id FROM dokumenty_kasowe WHERE dok_id = @p0)",
                dok_id, doksp_id, numer, kwota, uzyt_id, kontr_id, filia_id, aktPov, znak);
        }

        public static string WystawDokumentKP(int doksp_id, string numer, decimal kwota, int uzyt_id, int kontr_id, bool pierwszy, bool aktPov, int filia_id)
        {
            return Wystaw("KP", 1, doksp_id, numer, kwota, uzyt_id, kontr_id, pierwszy, aktPov, filia_id);
        }

        /// <summary>
        /// KW and KWK take the filia from CLOgolne.AktualnieWybranaFilia instead of a parameter.
        /// </summary>
        public static string WystawDokumentKW(int doksp_id, string numer, decimal kwota, int uzyt_id, int kontr_id, bool pierwszy, bool aktPov)
        {
            return Wystaw("KW", -1, doksp_id, numer, kwota, uzyt_id, kontr_id, pierwszy, aktPov, CLOgolne.AktualnieWybranaFilia);
        }

        /// <summary>
        /// Card settlement series KPK and KWK always record akt_pov as false.
        /// </summary>
        public static string WystawDokumentRozliczeniePolcardKP(int doksp_id, string numer, decimal kwota, int uzyt_id, int kontr_id, bool pierwszy, int filia_id)
        {
            return Wystaw("KPK", 1, doksp_id, numer, kwota, uzyt_id, kontr_id, pierwszy, false, filia_id);
        }

        public static string WystawDokumentRozliczeniePolcardKW(int doksp_id, string numer, decimal kwota, int uzyt_id, int kontr_id, bool pierwszy)
        {
            return Wystaw("KWK", -1, doksp_id, numer, kwota, uzyt_id, kontr_id, pierwszy, false, CLOgolne.AktualnieWybranaFilia);
        }
    }
}
