/*
 * Plain holders for a filia's id, short name, name and account; CLNFilia adds nothing to CLFilia.
 */
namespace SelroTro.ObiektyDanych
{
    public class CLFilia
    {
        public int Filia_id { get; set; }
        public string Skrot { get; set; }
        public string Nazwa { get; set; }
        public string Rachunek { get; set; }
    }

    public class CLNFilia : CLFilia
    {
    }
}
