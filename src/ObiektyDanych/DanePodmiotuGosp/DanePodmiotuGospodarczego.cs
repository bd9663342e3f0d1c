/*
 * Reads the company's own details from the first row of dane_firmy and splits them into four
 * groups: basic data, address, contact and bank details. ZwrocDaneOPodmiocieGosp fills the
 * private-set properties of the instance it is called on and returns that same instance through
 * IDanePodmiotu. Until it has been called, all four groups are null.
 */
using System.Data;
using SelroTro.Ogolne;

namespace SelroTro.ObiektyDanych.DanePodmiotuGosp
{
    public interface IDanePodmiotu<T>
    {
        DanePodstawowe DanePodstawowe { get; }
        Adres Adres { get; }
        Kontakt Kontakt { get; }
        InformacjeKsiegowe InformacjeKsięgowe { get; }
    }

    public class DanePodstawowe
    {
        public string Nazwa { get; set; }
        public string Nip { get; set; }
    }

    public class Adres
    {
        public string Kod { get; set; }
        public string Miasto { get; set; }
        public string Ulica { get; set; }
    }

    public class Kontakt
    {
        public string NumerTelefonu { get; set; }
        public string AdresEmail { get; set; }
        public string Fax { get; set; }
    }

    public class InformacjeKsiegowe
    {
        public string Bank { get; set; }
        public string NumerKontaBankowego { get; set; }
    }

    /// <summary>
    /// Dane firmy (podmiotu gospodarczego) z wiersza tabeli dane_firmy.
    /// </summary>
    public class DanePodmiotuGospodarczego : IDanePodmiotu<DanePodmiotuGospodarczego>
    {
        public DanePodstawowe DanePodstawowe { get; private set; }
        public Adres Adres { get; private set; }
        public Kontakt Kontakt { get; private set; }
        public InformacjeKsiegowe InformacjeKsięgowe { get; private set; }

        public IDanePodmiotu<DanePodmiotuGospodarczego> ZwrocDaneOPodmiocieGosp()
        {
            // An empty dane_firmy table throws on Rows[0], and a NULL in any column read below
            // throws on its string cast; any rows after the first are ignored.
            DataRow r = CLBaza.Zapytanie("SELECT * FROM dane_firmy").Rows[0];
            DanePodstawowe = new DanePodstawowe { Nazwa = (string)r["nazwa"], Nip = (string)r["nip"] };
            Adres = new Adres { Kod = (string)r["kod"], Miasto = (string)r["miasto"], Ulica = (string)r["ulica"] };
            Kontakt = new Kontakt { NumerTelefonu = (string)r["telefon"], AdresEmail = (string)r["email"], Fax = (string)r["fax"] };
            InformacjeKsięgowe = new InformacjeKsiegowe { Bank = (string)r["bank"], NumerKontaBankowego = (string)r["numer_konta"] };
            // Returning this lets a caller create and fill in one expression: new
            // DanePodmiotuGospodarczego().ZwrocDaneOPodmiocieGosp().
            return this;
        }
    }
}
