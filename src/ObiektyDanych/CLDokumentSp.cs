using System;
using System.Data;

namespace SelroTro.ObiektyDanych
{
    public class CLDokumentBase
    {
    }

    public class CLDokumentSp : CLDokumentBase
    {
        public CLDokumentSp(DataRow naglowek)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
