using System;
using SelroTro.ObiektyDanych;

namespace SelroTro.Ogolne
{
    public class CLAkcja
    {
        /// <summary>
        /// Czy bieżący użytkownik ma prawo o podanym kodzie.
        /// </summary>
        public static bool SprawdzPrawo(string kod)
        {
            return Convert.ToInt32(CLBaza.Skalar("SELECT count(*) FROM prawa WHERE uzyt_id = @p0 AND kod = @p1",
                                                 CLUzytkownik.Uzytkownik.Uzyt_id, kod)) > 0;
        }
    }
}
