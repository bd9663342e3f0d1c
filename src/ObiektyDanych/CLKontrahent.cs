/*
 * Loads one kontrahent row into a typed object.
 */
using System.Data;
using SelroTro.Ogolne;

namespace SelroTro.ObiektyDanych
{
    public class CLKontrahent
    {
        public int Kontr_id { get; set; }
        public string Skrot { get; set; }
        public string Nazwa { get; set; }
        public string Nip { get; set; }
        public string Kod { get; set; }
        public string Miejscowosc { get; set; }
        public string Ulica_nr { get; set; }
        public string NumerKonta { get; set; }
        public int Nr_waluty { get; set; }
        public int Nr_sposobu_platnosci { get; set; }
        public string BlokadaSposobuPlatnosci { get; set; }

        /// <summary>
        /// Returns null when no row has the id; otherwise the first row is mapped by the DataRow
        /// constructor.
        /// </summary>
        public static CLKontrahent ZaladujKontrahenta(int kontr_id)
        {
            DataTable tabela = CLBaza.Zapytanie("SELECT * FROM kontrahenci WHERE kontr_id = @p0", kontr_id);
            return tabela.Rows.Count == 0 ? null : new CLKontrahent(tabela.Rows[0]);
        }

        /// <summary>
        /// Every column is cast directly, so all eleven must be present and non-null with these
        /// types; a NULL makes the cast throw. FmWyborKontr builds its list items with this
        /// constructor too.
        /// </summary>
        public CLKontrahent(DataRow r)
        {
            Kontr_id = (int)r["kontr_id"];
            Skrot = (string)r["skrot"];
            Nazwa = (string)r["nazwa"];
            Nip = (string)r["nip"];
            Kod = (string)r["kod"];
            Miejscowosc = (string)r["miejscowosc"];
            Ulica_nr = (string)r["ulica_nr"];
            NumerKonta = (string)r["numer_konta"];
            Nr_waluty = (int)r["nr_waluty"];
            Nr_sposobu_platnosci = (int)r["nr_sposobu_platnosci"];
            BlokadaSposobuPlatnosci = (string)r["blokada_sposobu_platnosci"];
        }
    }
}
