using System;
using System.Windows.Forms;
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;

namespace SelroTro.Rozliczenia
{
    public static class Program
    {
        /// <summary>
        /// Część programu głównego: użytkownik i filia z ustawień stanowiska (filia domyślnie: centrala).
        /// </summary>
        public static void UstawSesje()
        {
            CLUzytkownik.Uzytkownik = new CLUzytkownik { Uzyt_id = CLConfig.UzytkownikId };
            int filia;
            CLOgolne.AktualnieWybranaFilia = int.TryParse(CLConfig.OdczytajWartosc("Filia"), out filia) ? filia : CLListaFilii.DajIdCentrali(true);
        }

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            UstawSesje();
            Application.Run(new FmRozliczenia(null));
        }
    }
}
