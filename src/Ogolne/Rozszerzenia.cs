using System;
using System.Linq;

namespace SelroTro.Ogolne
{
    public static class Rozszerzenia
    {
        /// <summary>
        /// Czy tekst zawiera którąkolwiek z wartości rozdzielonych znakiem '|'.
        /// </summary>
        public static bool ContainsAny(this string tekst, string wartosci)
        {
            return wartosci.Split('|').Any(w => w != "" && tekst.Contains(w));
        }

        /// <summary>
        /// Data zapisana w formacie bieżącej kultury; DateTime.MinValue gdy tekst nie jest datą.
        /// </summary>
        public static DateTime ToDateTime(this string tekst)
        {
            DateTime data;
            return DateTime.TryParse(tekst, out data) ? data : DateTime.MinValue;
        }
    }
}
