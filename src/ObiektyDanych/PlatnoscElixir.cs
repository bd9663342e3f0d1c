using System;

namespace SelroTro.ObiektyDanych
{
    public class DaneFakturyDoPrzelewu
    {
        public string NrFaktury { get; set; }
        public decimal WartoscPlatnosci { get; set; }
    }

    public class PlatnoscElixir
    {
        public PlatnoscElixir(int kontr_id, DateTime data)
        {
            throw new NotImplementedException("issue 3");
        }

        public void DodajFaktureDoPrzelewu(DaneFakturyDoPrzelewu faktura)
        {
            throw new NotImplementedException("issue 3");
        }

        public void ZapiszPlikElixir()
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
