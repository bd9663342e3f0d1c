using System;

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

    public class DanePodmiotuGospodarczego
    {
        public IDanePodmiotu<DanePodmiotuGospodarczego> ZwrocDaneOPodmiocieGosp()
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
