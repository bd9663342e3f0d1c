/*
 * Keeps a few fixed label texts as compile-time constants that can be referred to by name.
 */
namespace SelroTro.Ogolne
{
    public static class ProfiResource
    {
        public const string NIP = "NIP";
        public const string SposobPlatnosci = "Sposób płatności";
        public const string Uwagi = "Uwagi";
        public const string Anuluj = "Anuluj";
    }
}
