using System;
using System.Windows.Forms;

namespace SelroTro.FormatkiOgolne
{
    public class FmNumerPrzewozowy : Form
    {
        public string ZwrocNumer()
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
