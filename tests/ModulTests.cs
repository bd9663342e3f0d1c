/*
 * Tests what the module reports about itself to the host program, and that it shows message 2214
 * and closes when the rights to all five tabs are removed.
 */
using System.Windows.Forms;
using SelroTro.Ogolne;
using Xunit;

namespace SelroTro.Rozliczenia.Tests
{
    public class ModulTests : TestBazy
    {
        [Fact]
        public void ModulOpisujeSieProgramowiGlownemu()
        {
            FmRozliczenia f = new FmRozliczenia();
            Assert.Equal("Rozliczenia", f.Nazwa);
            Assert.Equal(new CLKomunikaty().ZwrocTekst(531), f.Opis);
            Assert.Equal(Keys.F8, f.SkrotKlawiszowy);
            Assert.Equal("ROM", f.Kod);
            Assert.NotNull(f.Ikona);
        }

        [Fact]
        public void BezPrawDoZakladekModulMowiOTymISieZamyka()
        {
            CLBaza.Wykonaj("DELETE FROM prawa WHERE kod IN ('WIE','ZOB','KAR','KAU','POS')");
            FmRozliczenia f = new FmRozliczenia(null);
            // The message comes up from inside Show, so it is answered there with OK.
            ZOdpowiedziami(() => { f.Show(); Application.DoEvents(); }, Odpowiedz(DialogResult.OK));
            Assert.Equal(new CLKomunikaty().ZwrocTekst(2214), Komunikaty[0]);
            Assert.True(f.IsDisposed || !f.Visible);
        }
    }
}
