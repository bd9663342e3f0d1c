using System.Data;
using SelroTro.Ogolne;

namespace SelroTro.Zwrotnica
{
    public class ZWDokument
    {
        /// <summary>
        /// Nagłówek dokumentu z nazwą kontrahenta (podgląd nie zakłada dokumentu do edycji).
        /// </summary>
        public DataTable ZaladujNaglowekDokumentu(int dok_id, bool doEdycji)
        {
            return CLBaza.Zapytanie("SELECT d.dok_id, d.rodzaj, d.numer, d.data, d.wartosc, k.nazwa AS kontrahent " +
                                    "FROM dokumenty d JOIN kontrahenci k ON k.kontr_id = d.kontr_id WHERE d.dok_id = @p0", dok_id);
        }
    }
}
