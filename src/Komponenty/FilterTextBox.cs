using System.Windows.Forms;

namespace SelroTro.Komponenty
{
    /// <summary>
    /// Pole tekstowe filtra listy; ContainerListView pokazuje tylko wiersze zawierające jego tekst.
    /// </summary>
    public class FilterTextBox : TextBox
    {
        public string ToolTipEraseText { get; set; }
    }
}
