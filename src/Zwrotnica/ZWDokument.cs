using System;
using System.Data;

namespace SelroTro.Zwrotnica
{
    public class ZWDokument
    {
        public DataTable ZaladujNaglowekDokumentu(int dok_id, bool p)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
