using System;
using System.Collections.Generic;
using SelroTro.ObiektyDanych;

namespace SelroTro.Ogolne
{
    public static class Adnotacje
    {
        public static Dictionary<int, CLAdnotacja> ZwrocAdnotacjeRodzaj(string rodzaj)
        {
            throw new NotImplementedException("issue 4");
        }
    }

    public static class Waluty
    {
        public static Dictionary<int, string> ZwrocNazwyWalut()
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
