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

        /// <summary>
        /// Moduł z kontekstem, który podałby program główny: args[0] - id kontrahenta, args[1] - parametr modułu.
        /// </summary>
        public static FmRozliczenia UtworzModul(string[] args)
        {
            FmRozliczenia modul = new FmRozliczenia(null);
            if (args.Length > 0)
            {
                CLKontrahent kontrahent = CLKontrahent.ZaladujKontrahenta(int.Parse(args[0]));
                modul.KontrId = kontrahent.Kontr_id;
                modul.KontrSkrot = kontrahent.Skrot;
            }
            if (args.Length > 1)
            {
                modul.ParametrModulu = args[1];
            }
            return modul;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            UstawSesje();
            Application.Run(UtworzModul(args));
        }
    }
}
