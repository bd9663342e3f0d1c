using System;

namespace SelroTro.Ogolne
{
    public class CLWartoscSlownie
    {
        public static string WartoscSlownie(decimal kwota, string waluta)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
