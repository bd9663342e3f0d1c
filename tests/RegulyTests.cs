/*
 * Checks the data-layer query behind the list and one right flag on the form. The query is tested
 * for keyset paging by sort value and row id, for numbers containing the row separator, and for
 * the text and method filters.
 */
using System;
using System.Linq;
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;
using Xunit;

namespace SelroTro.Rozliczenia.Tests
{
    public class RegulyTests : TestBazy
    {
        /// <summary>
        /// Fixes kind 'W' and branch list {1}. It splits each returned row on '|' and rebuilds
        /// CLRozliczenia to read NumerDok, so a number containing '|' must survive that format.
        /// </summary>
        private static string[] Wczytaj(string poleSort, string wart_sort, int dok_id, bool lPrawy, int ile, bool ostatnia = false, int sposob = 0, string filtr = "")
        {
            return CLRozliczenia.WczytajWierzytelnosci(dok_id, poleSort, wart_sort, lPrawy, 'W', ile, 0, 'N', false, new[] { 1 }, false, sposob, ostatnia, filtr, "", "")
                               .Select(w => new CLRozliczenia(w.Split('|')).NumerDok).ToArray();
        }

        [Fact]
        public void StronicowanieKluczemIPolaZeZnakiemKreski()
        {
            int k = Kontrahent("ALFA");
            // The number holds both a raw pipe and the literal text %7C, so an encoding that maps
            // one onto the other would corrupt it.
            int a = Dokument(k, "A|1%7C", 10, 1);
            int b = Dokument(k, "B", 10, 1);
            Dokument(k, "C", 10, 2);
            Assert.Equal(new[] { "A|1%7C", "B", "C" }, Wczytaj("termin_platnosci", "", 0, true, 10));
            // A and B share tomorrow's due date, given as ticks. Paging forward from a returns B
            // and C, and paging backward from b returns A, so ties are split by row.
            string termin = DateTime.Today.AddDays(1).Ticks.ToString();
            Assert.Equal(new[] { "B", "C" }, Wczytaj("termin_platnosci", termin, a, true, 10));
            Assert.Equal(new[] { "A|1%7C" }, Wczytaj("termin_platnosci", termin, b, false, 10));
            // With ostatnia set, the backward fetch takes the last two rows in descending order.
            Assert.Equal(new[] { "C", "B" }, Wczytaj("termin_platnosci", "", 0, false, 2, ostatnia: true));
            Assert.Equal(new[] { "A|1%7C" }, Wczytaj("numer", "", 0, true, 10, filtr: "a"));
            Assert.Empty(Wczytaj("numer", "", 0, true, 10, sposob: -1));
        }

        [Fact]
        public void PodgladPozycjiWymagaPrawaDlaKorektyFaktury()
        {
            CLBaza.Wykonaj("DELETE FROM prawa WHERE kod IN ('FAP','PAP','KPP','PZP','ZDP')");
            // The preview flag stays true even with these five rights rows removed.
            Assert.True(Pole<bool>(OtworzModul(), "prawoPodgladuPozycji"));
        }
    }
}
