namespace SelroTro.ObiektyDanych
{
    public class CLUzytkownik
    {
        /// <summary>
        /// Bieżący użytkownik; ustawia go program przy starcie.
        /// </summary>
        public static CLUzytkownik Uzytkownik { get; set; }

        public int Uzyt_id { get; set; }
    }
}
