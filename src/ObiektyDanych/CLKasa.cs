using System;

namespace SelroTro.ObiektyDanych
{
    public class CLKasaKomunikat
    {
        public bool Status { get; set; }
        public string Komunikat { get; set; }
    }

    public class CLKasaWew
    {
        public int FiliaId { get; set; }

        public static CLKasaWew ZwrocKaseDlaPC(int kasa_id)
        {
            throw new NotImplementedException("issue 3");
        }
    }

    public static class CLKasa
    {
        public static CLKasaKomunikat SprawdzCzyMoznaWystawicDokGotowkowy(int nrSposobuPlatnosci)
        {
            throw new NotImplementedException("issue 3");
        }

        public static CLKasaKomunikat SprawdzCzyKwNieSpowodujeStanuUjemnegoKasy(int filia_id, decimal kwota)
        {
            throw new NotImplementedException("issue 3");
        }

        public static string WystawDokumentKP(int doksp_id, string numer, decimal kwota, int uzyt_id, int kontr_id, bool pierwszy, bool aktPov, int filia_id)
        {
            throw new NotImplementedException("issue 3");
        }

        public static string WystawDokumentKW(int doksp_id, string numer, decimal kwota, int uzyt_id, int kontr_id, bool pierwszy, bool aktPov)
        {
            throw new NotImplementedException("issue 3");
        }

        public static string WystawDokumentRozliczeniePolcardKP(int doksp_id, string numer, decimal kwota, int uzyt_id, int kontr_id, bool pierwszy, int filia_id)
        {
            throw new NotImplementedException("issue 3");
        }

        public static string WystawDokumentRozliczeniePolcardKW(int doksp_id, string numer, decimal kwota, int uzyt_id, int kontr_id, bool pierwszy)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
