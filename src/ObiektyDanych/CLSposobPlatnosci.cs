/*
 * Plain record of one payment method's name and its one-letter flags.
 */
namespace SelroTro.ObiektyDanych
{
    public class CLSposobPlatnosci
    {
        public string Nazwa { get; set; }
        public char Gotowka { get; set; }
        public char KartaPlatnicza { get; set; }
        public char AktualizacjaKasy { get; set; }
    }
}
