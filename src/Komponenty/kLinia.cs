using System.Windows.Forms;

namespace SelroTro.Komponenty
{
    /// <summary>
    /// Cienka linia oddzielająca; rysuje ją kolor tła kontrolki.
    /// </summary>
    public class kLinia : Control
    {
        public kLinia()
        {
            SetStyle(ControlStyles.Selectable, false);
        }
    }
}
