/*
 * Carries one free annotation text and nothing else.
 */
namespace SelroTro.ObiektyDanych
{
    public class CLAdnotacja
    {
        public string Tekst { get; set; }
    }
}
