using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelroTro.Ogolne;

namespace SelroTro.ModulBazowy
{
    /// <summary>
    /// Okno modułu: opis modułu dla programu głównego, kontekst kontrahenta i parametr modułu.
    /// </summary>
    public class FmModulBazowy : Form
    {
        private object parametrModulu;

        public FmModulBazowy()
        {
            KeyPreview = true;
        }

        public string Nazwa { get; set; }
        public string Opis { get; set; }
        public string Wersja { get; set; }
        public bool Instalacja { get; set; }
        public string TypModulu { get; set; }
        public Image Ikona { get; set; }
        public Keys SkrotKlawiszowy { get; set; }
        public string Kod { get; set; }

        /// <summary>
        /// Ikony modułów wg nazwy (pusty obraz zastępczy).
        /// </summary>
        protected static readonly Dictionary<string, Image> ListaIkon = new Dictionary<string, Image>
        {
            { "Rozliczenia", new Bitmap(16, 16) }
        };

        public CLKomunikaty Teksty { get; } = new CLKomunikaty();

        public int KontrId { get; set; }
        public string KontrSkrot { get; set; } = "";

        /// <summary>
        /// Ustawia kontrahenta w kontekście modułu; tytuł okna podaje jego skrót.
        /// </summary>
        public void UstawKontekstKontrahenta(int kontr_id, string skrot)
        {
            KontrId = kontr_id;
            KontrSkrot = skrot;
            Text = kontr_id != 0 ? Nazwa + " - " + skrot : Nazwa;
        }

        /// <summary>
        /// Parametr przekazany przez program główny; jego ustawienie wywołuje UstawParametrModulu.
        /// </summary>
        public object ParametrModulu
        {
            get { return parametrModulu; }
            set
            {
                parametrModulu = value;
                UstawParametrModulu();
            }
        }

        protected virtual void UstawParametrModulu()
        {
        }
    }
}
