/*
 * Defines the two forms of a payment demand and plain data holders for one demand's document,
 * issuing company and debtor. The company's preparation date is kept as text, while the document's
 * dates and amounts stay typed.
 */
using System;

namespace SelroTro.Rozliczenia
{
    public enum FormaWezwania { PrzypomnienieOZadluzeniu, PrzedprocesoweWezwanieDoZaplaty }

    public class WezwanieDoZaplatyDokument
    {
        public string Numer { get; set; }
        public DateTime DataWystawienia { get; set; }
        public DateTime TerminZaplaty { get; set; }
        public decimal KwotaZaplaty { get; set; }
        public decimal KwotaZalegla { get; set; }
        public int Zwloka { get; set; }
    }

    public class WezwanieDoZaplatyFirma
    {
        public string Nazwa { get; set; }
        public string Nip { get; set; }
        public string Ulica { get; set; }
        public string KodPocztowy { get; set; }
        public string Miejscowosc { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Bank { get; set; }
        public string NrRachunkuBankowego { get; set; }
        public string DataSporzadzenia { get; set; }
        public string Stopka { get; set; }
    }

    public class WezwanieDoZaplatyKontrahent
    {
        public string Skrot { get; set; }
        public string Nip { get; set; }
        public string Ulica { get; set; }
        public string KodPocztowy { get; set; }
        public string Miejscowosc { get; set; }
        /// <summary>
        /// If this is passed to CLWartoscSlownie.WartoscSlownie, only "PLN" is declined; any other
        /// value is printed as given.
        /// </summary>
        public string Waluta { get; set; }
    }
}
