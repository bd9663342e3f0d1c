using System;
using System.Windows.Forms;
using SelroTro.ObiektyDanych;

namespace SelroTro.Dokumenty
{
    public class FmDokumenty
    {
        public enum TrybDokumentow { Podglad }
    }

    public class FmPozycje : Form
    {
        public FmPozycje(CLDokumentBase dokument, FmDokumenty.TrybDokumentow tryb, bool p1, bool p2, bool p3, bool p4)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
