/*
 * Maps a document header row onto plain properties shared through CLDokumentBase.
 */
using System;
using System.Data;

namespace SelroTro.ObiektyDanych
{
    public class CLDokumentBase
    {
        public int Dok_id { get; set; }
        public string Rodzaj { get; set; }
        public string Numer { get; set; }
        public DateTime Data { get; set; }
        public string Kontrahent { get; set; }
        public decimal Wartosc { get; set; }
    }

    /// <summary>
    /// Dokument sprzedaży lub zakupu wczytany z nagłówka (ZWDokument.ZaladujNaglowekDokumentu).
    /// </summary>
    public class CLDokumentSp : CLDokumentBase
    {
        /// <summary>
        /// Each column is cast directly, so the row must hold all six columns with non-null values
        /// of exactly these types; a missing column or a NULL makes the lookup or cast throw.
        /// </summary>
        public CLDokumentSp(DataRow naglowek)
        {
            Dok_id = (int)naglowek["dok_id"];
            Rodzaj = (string)naglowek["rodzaj"];
            Numer = (string)naglowek["numer"];
            Data = (DateTime)naglowek["data"];
            Kontrahent = (string)naglowek["kontrahent"];
            Wartosc = (decimal)naglowek["wartosc"];
        }
    }
}
