/*
 * Draws and drives a multi-column tree list by hand. OnPaint paints the rows, header, plus/minus
 * boxes and check boxes, and mouse and key input are mapped back to rows and columns with the same
 * pixel arithmetic. Its core state is Wiersze, a flat list of displayed rows that is rebuilt on
 * demand, and przesuniecie, the index in that list of the top painted row. Items and columns call
 * Zmiana after structural changes. Zmiana drops the flat list and, unless BeginUpdate is active,
 * refits the scroll bars and repaints. In paging mode sorting is skipped, and moving past the
 * list's edges raises ZmianaStrony for the owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SelroTro.Ogolne;

namespace SelroTro.Komponenty.TreeList
{
    /// <summary>
    /// Lista szczegółowa z wierszami podrzędnymi, polami wyboru, sortowaniem, filtrem i stronicowaniem
    /// (przy Stronicowanie dane kolejnych stron doczytuje właściciel w zdarzeniu ZmianaStrony).
    /// </summary>
    public class ContainerListView : Control
    {
        /// <summary>
        /// Pixel width of one tree level and of each glyph slot in the first column (plus/minus
        /// box, check box). OnPaint and OnMouseDown both use it, so changing it keeps drawing and
        /// hit-testing aligned.
        /// </summary>
        private const int Wciecie = 16;
        private readonly VScrollBar vScroll = new VScrollBar();
        private readonly HScrollBar hScroll = new HScrollBar();
        private readonly List<ContainerColumnHeader> sortColumns = new List<ContainerColumnHeader>();
        /// <summary>
        /// Backing cache for Wiersze. Null means stale, and the next read of Wiersze rebuilds it.
        /// </summary>
        private List<ContainerListViewItem> wiersze;
        /// <summary>
        /// The single selected item, which may be a child row. Usuwany clears it when it or any
        /// ancestor is removed.
        /// </summary>
        private ContainerListViewItem zaznaczony;
        /// <summary>
        /// BeginUpdate nesting depth. While it is above zero, Zmiana only invalidates the row
        /// cache.
        /// </summary>
        private int blokada;
        /// <summary>
        /// Index into Wiersze of the first row painted under the header. The vertical scroll bar
        /// mirrors it.
        /// </summary>
        private int przesuniecie;
        private FilterTextBox filterTextBox;
        /// <summary>
        /// Config key suffix set by UstawKolumny. While it is null, user resizing is not saved.
        /// </summary>
        private string kluczKolumn;
        private ContainerColumnHeader zmienianaKolumna;
        /// <summary>
        /// The mouse X minus the column width at press time, so the width during a drag is simply
        /// e.X - zmianaX.
        /// </summary>
        private int zmianaX;
        private ContainerListViewItem przeciagany;
        /// <summary>
        /// The press location of a possible drag. OnMouseMove measures the drag threshold from it.
        /// </summary>
        private Point przeciaganyPunkt;

        public ContainerListView()
        {
            // Items is created with no parent item, which marks it as the top-level collection.
            // Child collections resolve the list through their parent instead.
            Columns = new ContainerColumnHeaderCollection(this);
            Items = new ContainerListViewItemCollection(this, null);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.StandardDoubleClick, true);
            BackColor = SystemColors.Window;
            TabStop = true;
            vScroll.Dock = DockStyle.Right;
            hScroll.Dock = DockStyle.Bottom;
            // Dragging the scroll bar is one way przesuniecie changes. The horizontal bar only
            // needs a repaint because painting reads hScroll.Value directly.
            vScroll.ValueChanged += (s, e) => { przesuniecie = vScroll.Value; Invalidate(); };
            hScroll.ValueChanged += (s, e) => Invalidate();
            Controls.Add(vScroll);
            Controls.Add(hScroll);
        }

        public event EventHandler SelectedItemsChanged;
        public event ContainerListViewEventHandler ColumnClick;
        public event StronaEventHandler ZmianaStrony;
        public event ContainerListViewCancelEventHandler ItemExpanding;
        public event ContainerListViewEventHandler ItemExpanded;
        public event ContainerListViewEventHandler ItemCollapsed;
        public event ItemDragEventHandler ItemDrag;

        public ContainerColumnHeaderCollection Columns { get; private set; }
        public ContainerListViewItemCollection Items { get; private set; }

        public Color BackColorAlternating { get; set; } = SystemColors.Window;
        public int DefaultItemHeight { get; set; } = 20;
        public Color GridLineColor { get; set; } = Color.Silver;
        public GridLines GridLines { get; set; }
        public bool ShowPlusMinus { get; set; } = true;
        public bool ShowRootTreeLines { get; set; }
        public bool ShowTreeLines { get; set; }
        public bool InactiveColors { get; set; }
        public bool KonfigurujKolumny { get; set; }
        public bool ScrollPoziomyKlawisz { get; set; }
        public bool ToolTipNaCalejKolumnie { get; set; }
        public bool FilterStronicowanieObslugaWewnetrzna { get; set; }
        public bool Stronicowanie { get; set; }
        public int RozmiarStrony { get; set; } = 50;
        public int FixedSortColumn { get; set; } = -1;
        public ContextMenuStrip ItemContextMenu { get; set; }

        private bool checkedListView;
        public bool CheckedListView { get { return checkedListView; } set { checkedListView = value; Invalidate(); } }

        /// <summary>
        /// The setter clamps only the lower bound. The upper bound is applied by UstawPaski through
        /// Zmiana: 500 in a 100-row list showing 20 rows ends at 80. While BeginUpdate is active
        /// the raw value stays until EndUpdate.
        /// </summary>
        public int VScrollBarValue { get { return przesuniecie; } set { przesuniecie = Math.Max(0, value); Zmiana(); } }

        /// <summary>
        /// Pole, którego tekst filtruje wiersze główne (widoczne te, których widoczna kolumna go zawiera).
        /// </summary>
        public FilterTextBox FilterTextBox
        {
            get { return filterTextBox; }
            set
            {
                // The old box is unhooked first, so a replaced box stops filtering. The direct
                // call below applies the new box's current text at once, and null removes
                // filtering.
                if (filterTextBox != null) filterTextBox.TextChanged -= Filtr_TextChanged;
                filterTextBox = value;
                if (filterTextBox != null) filterTextBox.TextChanged += Filtr_TextChanged;
                Filtr_TextChanged(null, null);
            }
        }

        public List<ContainerListViewItem> SelectedItems
        {
            // Returns a new list of zero or one items, so changing it does not change the
            // selection.
            get { return zaznaczony == null ? new List<ContainerListViewItem>() : new List<ContainerListViewItem> { zaznaczony }; }
        }

        public List<ContainerListViewItem> CheckedItems
        {
            // Only top-level items are inspected, which matches painting, where check boxes appear
            // on level 1 only.
            get { return Items.Where(i => i.CheckBoxState == CheckState.Checked).ToList(); }
        }

        public ContainerColumnHeader[] SortColumns { get { return sortColumns.ToArray(); } }

        /// <summary>
        /// Considers top-level items that pass the filter, independent of scrolling and of expanded
        /// children.
        /// </summary>
        public ContainerListViewItem FirstVisibleItem { get { return Items.FirstOrDefault(PasujeDoFiltra); } }

        public ContainerListViewItem LastVisibleItem { get { return Items.LastOrDefault(PasujeDoFiltra); } }

        private int WysokoscNaglowka { get { return DefaultItemHeight + 2; } }

        private int WierszyNaStronie
        {
            // Whole rows that fit below the header and above a visible horizontal bar. With height
            // 250, header 22, a 17-pixel bar and row height 20, this gives (250-22-17)/20 = 10. It
            // is never less than 1.
            get { return Math.Max(1, (ClientSize.Height - WysokoscNaglowka - (hScroll.Visible ? hScroll.Height : 0)) / DefaultItemHeight); }
        }

        private List<ContainerListViewItem> Wiersze
        {
            get
            {
                if (wiersze == null)
                {
                    wiersze = new List<ContainerListViewItem>();
                    // The filter applies to roots only. A matching expanded root lists all its
                    // children, and a root that fails hides its children even if they match.
                    foreach (ContainerListViewItem item in Items.Where(PasujeDoFiltra)) DodajWiersz(item);
                }
                return wiersze;
            }
        }

        /// <summary>
        /// Depth-first: the item, then each child followed by that child's own expanded
        /// descendants. This is the exact top-to-bottom order of painting and keyboard movement.
        /// </summary>
        private void DodajWiersz(ContainerListViewItem item)
        {
            wiersze.Add(item);
            if (item.Expanded)
            {
                foreach (ContainerListViewItem dziecko in item.Items) DodajWiersz(dziecko);
            }
        }

        private bool PasujeDoFiltra(ContainerListViewItem item)
        {
            string tekst = filterTextBox == null ? "" : filterTextBox.Text;
            // An empty filter passes everything. Otherwise any visible column whose text contains
            // the filter matches, ignoring case under the current culture. Reading
            // SubItems[k.Index] creates missing sub-items with empty text, so a short row just
            // fails that column.
            return tekst == "" || WidoczneKolumny.Any(k => item.SubItems[k.Index].Text.IndexOf(tekst, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        private void Filtr_TextChanged(object sender, EventArgs e)
        {
            // Zmiana runs first so Wiersze is rebuilt with the new filter before the selection is
            // checked. A selection that was filtered out is dropped, and the first remaining row
            // is selected with SelectedItemsChanged raised.
            Zmiana();
            if (zaznaczony != null && !Wiersze.Contains(zaznaczony)) zaznaczony = null;
            if (zaznaczony == null && Wiersze.Count > 0) SetItemSelected(Wiersze[0], true, true, true);
        }

        internal void Zmiana()
        {
            wiersze = null;
            // The cache is dropped even inside BeginUpdate, so reads of Wiersze during a batch
            // still see current data. Only the scroll-bar refit and repaint wait.
            if (blokada > 0) return;
            UstawPaski();
            Invalidate();
        }

        internal void Usuwany(ContainerListViewItem item)
        {
            // Walks from the selection up through its parents. If the selection is C under B under
            // A and A is removed, the walk meets A and clears the selection. Callers run this
            // before detaching, while the parent chain is intact.
            for (ContainerListViewItem i = zaznaczony; i != null; i = i.ParentItem)
            {
                if (i == item) zaznaczony = null;
            }
            // Forgets a pending drag of the removed item so OnMouseMove can't report it.
            if (item == przeciagany) przeciagany = null;
        }

        internal bool PrzedRozwinieciu(ContainerListViewItem item)
        {
            ContainerListViewCancelEventArgs e = new ContainerListViewCancelEventArgs(item);
            ItemExpanding?.Invoke(this, e);
            // Any ItemExpanding handler setting Cancel vetoes the expansion.
            return !e.Cancel;
        }

        internal void PoRozwinieciu(ContainerListViewItem item, bool rozwiniety)
        {
            ContainerListViewEventArgs e = new ContainerListViewEventArgs(item, null);
            if (rozwiniety) ItemExpanded?.Invoke(this, e);
            else
            {
                // On collapse, a selection in a direct child moves to the collapsed item before
                // ItemCollapsed is raised, with SelectedItemsChanged raised first.
                if (zaznaczony != null && zaznaczony.ParentItem == item) SetItemSelected(item, true, true, true);
                ItemCollapsed?.Invoke(this, e);
            }
        }

        internal ContainerListViewItem NastepnyWiersz(ContainerListViewItem item)
        {
            int i = Wiersze.IndexOf(item);
            // Returns null both for the last displayed row and for an item that is not displayed.
            return i >= 0 && i + 1 < Wiersze.Count ? Wiersze[i + 1] : null;
        }

        public void BeginUpdate() { blokada++; }

        public void EndUpdate()
        {
            // The counter never drops below zero. Zmiana always runs, so the refresh happens once
            // the outermost EndUpdate is reached.
            if (blokada > 0) blokada--;
            Zmiana();
        }

        /// <summary>
        /// Zaznacza wiersz (jeden zaznaczony naraz); pokaz przewija do niego, zdarzenie zgłasza SelectedItemsChanged.
        /// </summary>
        public void SetItemSelected(ContainerListViewItem item, bool zaznacz, bool pokaz, bool zdarzenie)
        {
            if (!zaznacz)
            {
                // Deselecting affects only the current selection, and it raises no
                // SelectedItemsChanged.
                if (zaznaczony == item) zaznaczony = null;
                Invalidate();
                return;
            }
            // The event is raised only on an actual change, so reselecting the same item can
            // scroll it into view but stays silent.
            bool zmiana = zaznaczony != item;
            zaznaczony = item;
            // An item not in Wiersze (filtered out, or under a collapsed parent) gives -1. It is
            // still selected but not scrolled to.
            if (pokaz) PokazWiersz(Wiersze.IndexOf(item));
            Invalidate();
            if (zmiana && zdarzenie) SelectedItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void MoveSelectionTop()
        {
            if (Wiersze.Count > 0) SetItemSelected(Wiersze[0], true, true, true);
        }

        /// <summary>
        /// Zaznacza pierwszy wiersz, którego kolumna sortowania zaczyna się od tekstu.
        /// </summary>
        public bool LocateSorted(string tekst, bool zaznacz, bool pokaz)
        {
            // The key column is the primary sort column, or column 0 when nothing has been sorted.
            int kolumna = sortColumns.Count > 0 ? sortColumns[0].Index : 0;
            // Searches displayed rows, including expanded children, for a trimmed cell starting
            // with tekst, ignoring case. An empty tekst matches the first row. The result reports
            // a find even when zaznacz is false.
            ContainerListViewItem item = Wiersze.FirstOrDefault(w => w.SubItems[kolumna].Text.Trim().StartsWith(tekst, StringComparison.CurrentCultureIgnoreCase));
            if (item != null && zaznacz) SetItemSelected(item, true, pokaz, true);
            return item != null;
        }

        private void PokazWiersz(int indeks)
        {
            if (indeks < 0) return;
            // Scrolls the minimum needed. With przesuniecie 10, 15 rows per page and index 30, 30
            // >= 25, so przesuniecie becomes 16 and row 30 is the last row shown.
            if (indeks < przesuniecie) przesuniecie = indeks;
            else if (indeks >= przesuniecie + WierszyNaStronie) przesuniecie = indeks - WierszyNaStronie + 1;
            UstawPaski();
        }

        /// <summary>
        /// Sortuje wg kolumny; odwroc zmienia kierunek, gdy kolumna już jest sortująca; tylkoTa zastępuje poprzednie kolumny.
        /// </summary>
        public void Sort(int kolumna, bool odwroc, bool tylkoTa)
        {
            ContainerColumnHeader kol = Columns[kolumna];
            SortOrder kierunek = kol.DefaultSortOrder;
            // Reversal applies only when the clicked column is already the primary sort column.
            // Any other column starts in its DefaultSortOrder.
            if (odwroc && sortColumns.Count > 0 && sortColumns[0] == kol)
            {
                kierunek = kol.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            Sort(kolumna, kierunek, tylkoTa);
        }

        public void Sort(int kolumna, SortOrder kierunek, bool tylkoTa)
        {
            ContainerColumnHeader kol = Columns[kolumna];
            if (tylkoTa) sortColumns.Clear();
            // Remove then Insert keeps each column once and makes it primary. Sorting [B, C] on C
            // without tylkoTa gives [C, B].
            sortColumns.Remove(kol);
            sortColumns.Insert(0, kol);
            kol.SortOrder = kierunek;
            Sort(true);
        }

        /// <summary>
        /// Porządkuje wiersze wg kolumn sortowania; przy stronicowaniu kolejność nadaje źródło danych.
        /// </summary>
        public void Sort(bool odswiez)
        {
            if (!Stronicowanie)
            {
                List<ContainerColumnHeader> kolumny = new List<ContainerColumnHeader>(sortColumns);
                // FixedSortColumn, when in range, is always the first key, ahead of whatever the
                // user clicked.
                if (FixedSortColumn >= 0 && FixedSortColumn < Columns.Count)
                {
                    kolumny.Remove(Columns[FixedSortColumn]);
                    kolumny.Insert(0, Columns[FixedSortColumn]);
                }
                if (kolumny.Count > 0)
                {
                    // OrderBy is stable, so rows equal on all keys keep their current order. Only
                    // top-level items are reordered, and children keep their order.
                    Items.Uporzadkuj(Items.OrderBy(i => i, Comparer<ContainerListViewItem>.Create((a, b) =>
                    {
                        foreach (ContainerColumnHeader k in kolumny)
                        {
                            int w = Porownaj(k, a.SubItems[k.Index].Text, b.SubItems[k.Index].Text);
                            // The first key that differs decides, negated for descending columns.
                            if (w != 0) return k.SortOrder == SortOrder.Descending ? -w : w;
                        }
                        return 0;
                    })));
                }
            }
            if (odswiez) Invalidate();
        }

        private static int Porownaj(ContainerColumnHeader kolumna, string a, string b)
        {
            switch (kolumna.SortDataType)
            {
                case SortDataType.Integer:
                    long la, lb;
                    // Spaces are stripped, so "1 200" compares as 1200 against "950". Text that
                    // fails to parse becomes 0, and non-numeric cells sort as zero.
                    long.TryParse(a.Replace(" ", ""), out la);
                    long.TryParse(b.Replace(" ", ""), out lb);
                    return la.CompareTo(lb);
                case SortDataType.DateTime:
                    return a.ToDateTime().CompareTo(b.ToDateTime());
                default:
                    // String columns and any other type compare as text, ignoring case under the
                    // current culture.
                    return string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Przywraca szerokości kolumn zapisane pod kluczem; zmiany użytkownika zapisują się pod nim.
        /// </summary>
        public void UstawKolumny(string klucz)
        {
            kluczKolumn = klucz;
            // Widths are stored by column position, separated by semicolons. "120;abc;80" sets
            // column 0 to 120, leaves column 1 unchanged and sets column 2 to 80. Extra entries
            // beyond Columns.Count are ignored.
            string[] szerokosci = CLConfig.OdczytajWartosc("Kolumny_" + klucz).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < szerokosci.Length && i < Columns.Count; i++)
            {
                int szerokosc;
                if (int.TryParse(szerokosci[i], out szerokosc)) Columns[i].Width = szerokosc;
            }
        }

        private void ZapiszKolumny()
        {
            // Saves every column, hidden ones included, in collection order, so reading them back
            // by position in UstawKolumny lines up.
            if (kluczKolumn != null) CLConfig.ZapiszKlucz("Kolumny_" + kluczKolumn, string.Join(";", Columns.Select(c => c.Width)));
        }

        private IEnumerable<ContainerColumnHeader> WidoczneKolumny { get { return Columns.Where(c => c.Visible); } }

        private void UstawPaski()
        {
            int szerokosc = WidoczneKolumny.Sum(c => c.Width);
            // The horizontal bar appears when visible columns are wider than the area left of the
            // vertical bar.
            hScroll.Visible = szerokosc > ClientSize.Width - vScroll.Width;
            hScroll.Maximum = Math.Max(0, szerokosc);
            hScroll.LargeChange = Math.Max(1, ClientSize.Width - vScroll.Width);
            // Maximum - LargeChange + 1 is the highest value a scroll bar can reach. A value above
            // it, for example after columns were narrowed, is reset to 0.
            if (hScroll.Value > Math.Max(0, hScroll.Maximum - hScroll.LargeChange + 1)) hScroll.Value = 0;
            // This is computed after the horizontal bar's visibility, because WierszyNaStronie
            // depends on it.
            int ile = Wiersze.Count;
            // Keeps the top row in range: 100 rows at 20 per page limits przesuniecie to 0 through
            // 80.
            przesuniecie = Math.Max(0, Math.Min(przesuniecie, ile - WierszyNaStronie));
            // Maximum ile-1 with LargeChange of one page means the bar's reachable top value is
            // ile minus a page, the same limit as above.
            vScroll.Maximum = Math.Max(0, ile - 1);
            vScroll.LargeChange = WierszyNaStronie;
            vScroll.Value = Math.Min(przesuniecie, vScroll.Maximum);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UstawPaski();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // A negative x origin shifts all columns left by the horizontal scroll amount.
            int x0 = -(hScroll.Visible ? hScroll.Value : 0);
            int naglowek = WysokoscNaglowka;
            List<ContainerListViewItem> lista = Wiersze;
            using (Pen linia = new Pen(GridLineColor))
            {
                for (int w = przesuniecie, y = naglowek; w < lista.Count && y < ClientSize.Height; w++, y += DefaultItemHeight)
                {
                    ContainerListViewItem item = lista[w];
                    // Stripes follow the absolute row index, so they stay with their rows while
                    // scrolling. An item's own BackColor overrides the stripe, and selection
                    // overrides both.
                    Color tlo = w % 2 == 1 ? BackColorAlternating : BackColor;
                    if (!item.BackColor.IsEmpty) tlo = item.BackColor;
                    Color tekst = ForeColor;
                    if (item == zaznaczony)
                    {
                        // Selection uses Highlight while focused. Unfocused, it uses Highlight
                        // unless InactiveColors is set, which gives ControlDark instead.
                        tlo = Focused || !InactiveColors ? SystemColors.Highlight : SystemColors.ControlDark;
                        tekst = SystemColors.HighlightText;
                    }
                    int x = x0;
                    bool pierwsza = true;
                    foreach (ContainerColumnHeader kol in WidoczneKolumny)
                    {
                        Rectangle komorka = new Rectangle(x, y, kol.Width, DefaultItemHeight);
                        using (SolidBrush pedzel = new SolidBrush(tlo)) g.FillRectangle(pedzel, komorka);
                        if (pierwsza)
                        {
                            // Indentation starts at 2 pixels plus 16 per level below the root. A
                            // level-1 item with ShowPlusMinus and CheckedListView gets its box at
                            // 2 and its check box at 18, and its text starts at 36.
                            int wciecie = 2 + (item.Level - 1) * Wciecie;
                            if (ShowPlusMinus)
                            {
                                if (item.Items.Count > 0)
                                {
                                    Rectangle plus = new Rectangle(x + wciecie, y + (DefaultItemHeight - 9) / 2, 8, 8);
                                    g.FillRectangle(Brushes.White, plus);
                                    g.DrawRectangle(Pens.Gray, plus);
                                    g.DrawLine(Pens.Black, plus.Left + 2, plus.Top + 4, plus.Right - 2, plus.Top + 4);
                                    // The horizontal stroke is always drawn. The vertical stroke
                                    // only appears while collapsed, so collapsed items show a plus
                                    // and expanded ones a minus.
                                    if (!item.Expanded) g.DrawLine(Pens.Black, plus.Left + 4, plus.Top + 2, plus.Left + 4, plus.Bottom - 2);
                                }
                                // The slot is reserved even for items without children, which
                                // keeps text aligned across siblings.
                                wciecie += Wciecie;
                            }
                            if (CheckedListView && item.Level == 1)
                            {
                                ControlPaint.DrawCheckBox(g, x + wciecie, y + (DefaultItemHeight - 13) / 2, 13, 13,
                                    item.CheckBoxState == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal);
                                wciecie += Wciecie + 2;
                            }
                            // The text area starts after the glyphs. Math.Max keeps the width
                            // non-negative when a narrow column can't fit the indent.
                            komorka = new Rectangle(x + wciecie, y, Math.Max(0, kol.Width - wciecie), DefaultItemHeight);
                        }
                        TextRenderer.DrawText(g, item.SubItems[kol.Index].Text, Font, komorka, tekst, Wyrownanie(kol.TextAlign));
                        if (GridLines == GridLines.Vertical || GridLines == GridLines.Both) g.DrawLine(linia, x + kol.Width - 1, y, x + kol.Width - 1, y + DefaultItemHeight);
                        x += kol.Width;
                        pierwsza = false;
                    }
                    // The horizontal grid line runs from the scrolled origin to the end of the
                    // last visible column.
                    if (GridLines == GridLines.Horizontal || GridLines == GridLines.Both) g.DrawLine(linia, x0, y + DefaultItemHeight - 1, x, y + DefaultItemHeight - 1);
                }
            }
            // The header is painted last, in the band above the first row.
            RysujNaglowek(g, x0, naglowek);
        }

        private void RysujNaglowek(Graphics g, int x, int wysokosc)
        {
            foreach (ContainerColumnHeader kol in WidoczneKolumny)
            {
                Rectangle komorka = new Rectangle(x, 0, kol.Width, wysokosc);
                ControlPaint.DrawButton(g, komorka, ButtonState.Normal);
                string tekst = kol.Text;
                // Only the primary sort column gets an arrow. A FixedSortColumn is not marked
                // unless it is also primary.
                if (sortColumns.Count > 0 && sortColumns[0] == kol) tekst += kol.SortOrder == SortOrder.Descending ? " ▼" : " ▲";
                TextRenderer.DrawText(g, tekst, Font, Rectangle.Inflate(komorka, -3, 0), SystemColors.ControlText, Wyrownanie(kol.TextAlign));
                x += kol.Width;
            }
        }

        private static TextFormatFlags Wyrownanie(ContentAlignment wyrownanie)
        {
            // NoPrefix shows "&" literally, and EndEllipsis trims text that does not fit with
            // "...".
            TextFormatFlags flagi = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;
            // Any alignment that isn't a right or center variant, including the default, draws
            // left-aligned.
            if (wyrownanie == ContentAlignment.MiddleRight || wyrownanie == ContentAlignment.TopRight || wyrownanie == ContentAlignment.BottomRight) return flagi | TextFormatFlags.Right;
            if (wyrownanie == ContentAlignment.MiddleCenter || wyrownanie == ContentAlignment.TopCenter || wyrownanie == ContentAlignment.BottomCenter) return flagi | TextFormatFlags.HorizontalCenter;
            return flagi;
        }

        /// <summary>
        /// Kolumna pod punktem x i odległość punktu od jej prawej krawędzi.
        /// </summary>
        private ContainerColumnHeader KolumnaPod(int px, out int doKrawedzi)
        {
            int x = -(hScroll.Visible ? hScroll.Value : 0);
            foreach (ContainerColumnHeader kol in WidoczneKolumny)
            {
                x += kol.Width;
                // Each column also claims 3 pixels past its right edge, which serves as the resize
                // grip. With widths 100 and 80 and no scrolling, x=102 returns column 0 with
                // doKrawedzi -2, and x=50 returns column 0 with 50.
                if (px < x + 3)
                {
                    doKrawedzi = x - px;
                    return kol;
                }
            }
            // MaxValue makes the resize check in OnMouseDown fail past the last column.
            doKrawedzi = int.MaxValue;
            return null;
        }

        private ContainerListViewItem WierszPod(int y)
        {
            if (y < WysokoscNaglowka) return null;
            // Maps y to a displayed row. With header 22, row height 20 and przesuniecie 5, y=65
            // gives 5 + 43/20 = row 7.
            int w = przesuniecie + (y - WysokoscNaglowka) / DefaultItemHeight;
            return w < Wiersze.Count ? Wiersze[w] : null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus sends keys here and switches the selection to its focused color.
            Focus();
            int doKrawedzi;
            ContainerColumnHeader kol = KolumnaPod(e.X, out doKrawedzi);
            if (e.Y < WysokoscNaglowka)
            {
                // Within 3 pixels of a column's right edge, on either side, the press starts
                // resizing instead of sorting.
                if (kol != null && doKrawedzi <= 3)
                {
                    zmienianaKolumna = kol;
                    // A column 100 wide pressed at x=99 stores -1, so moving to x=140 makes it
                    // 141.
                    zmianaX = e.X - kol.Width;
                }
                else if (kol != null && e.Button == MouseButtons.Left)
                {
                    // Header clicks sort only outside paging mode, for columns with a sort type
                    // and without OmitDefaultSortColumnClick. They always replace earlier keys and
                    // toggle direction on repeated clicks.
                    if (!Stronicowanie && kol.SortDataType != SortDataType.None && !kol.OmitDefaultSortColumnClick) Sort(kol.Index, true, true);
                    // ColumnClick is raised for every left click outside the resize zone, even
                    // when no sort happened, including in paging mode.
                    ColumnClick?.Invoke(this, new ContainerListViewEventArgs(null, kol));
                }
                return;
            }
            ContainerListViewItem item = WierszPod(e.Y);
            if (item == null) return;
            if (e.Button == MouseButtons.Left && kol != null && kol == WidoczneKolumny.FirstOrDefault())
            {
                // Converts the click into an offset from the start of the glyph slots, using the
                // same 2 + (Level-1)*Wciecie formula as painting.
                int x = e.X + (hScroll.Visible ? hScroll.Value : 0) - 2 - (item.Level - 1) * Wciecie;
                if (ShowPlusMinus)
                {
                    // A hit in the plus/minus slot toggles expansion and returns without selecting
                    // or starting a drag.
                    if (x >= 0 && x < Wciecie)
                    {
                        if (item.Expanded) item.Collapse();
                        else item.Expand();
                        return;
                    }
                    x -= Wciecie;
                }
                // A hit in the check box slot of a level-1 row toggles it, then falls through so
                // the row is also selected.
                if (CheckedListView && item.Level == 1 && x >= 0 && x < Wciecie)
                {
                    item.CheckBoxState = item.CheckBoxState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
                }
            }
            // Any button on a row selects it. The context menu opens only after the selection is
            // set, so menu handlers see the clicked row.
            SetItemSelected(item, true, true, true);
            if (e.Button == MouseButtons.Right && ItemContextMenu != null) ItemContextMenu.Show(this, e.Location);
            if (e.Button == MouseButtons.Left)
            {
                // A left press only arms a drag. OnMouseMove decides when it starts.
                przeciagany = item;
                przeciaganyPunkt = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (zmienianaKolumna != null)
            {
                // The column width follows the pointer while resizing. The Width setter keeps it
                // at least 8 and calls Zmiana.
                zmienianaKolumna.Width = e.X - zmianaX;
                return;
            }
            // The drag starts once the pointer leaves the system drag rectangle on either axis.
            // The item is cleared before ItemDrag is raised, so one press raises it at most once.
            if (przeciagany != null && e.Button == MouseButtons.Left &&
                (Math.Abs(e.X - przeciaganyPunkt.X) > SystemInformation.DragSize.Width || Math.Abs(e.Y - przeciaganyPunkt.Y) > SystemInformation.DragSize.Height))
            {
                ContainerListViewItem item = przeciagany;
                przeciagany = null;
                ItemDrag?.Invoke(this, new ItemDragEventArgs(MouseButtons.Left, item));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Widths are persisted only when the release ends a resize.
            if (zmienianaKolumna != null) ZapiszKolumny();
            zmienianaKolumna = null;
            przeciagany = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Each wheel event moves three rows by the sign of Delta only; upward rotation
            // (positive) scrolls toward the top. UstawPaski then clamps the result.
            przesuniecie -= Math.Sign(e.Delta) * 3;
            UstawPaski();
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Masking off modifiers means Shift+Up and similar combinations are kept as input too.
            // This stops dialog navigation from consuming them before OnKeyDown.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Przy stronicowaniu Home i End, a także Up/PageUp na pierwszym i Down/PageDown na ostatnim wierszu, zgłaszają ZmianaStrony.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            List<ContainerListViewItem> lista = Wiersze;
            // -1 means nothing is selected, or the selection is not displayed.
            int i = zaznaczony == null ? -1 : lista.IndexOf(zaznaczony);
            int cel = i;
            // With no usable selection (i is -1) the list counts as being at its first row, so Up
            // raises ZmianaStrony in paging mode.
            bool pierwszy = lista.Count > 0 && i <= 0, ostatni = lista.Count > 0 && i == lista.Count - 1;
            switch (e.KeyCode)
            {
                case Keys.Home: if (Stronicowanie) { ZglosZmianeStrony(e); return; } cel = 0; break;
                case Keys.End: if (Stronicowanie) { ZglosZmianeStrony(e); return; } cel = lista.Count - 1; break;
                case Keys.Up:
                case Keys.PageUp:
                    if (pierwszy && Stronicowanie) { ZglosZmianeStrony(e); return; }
                    // With no selection, Up gives Max(0, -2) = 0, so it selects the first row.
                    cel = Math.Max(0, i - (e.KeyCode == Keys.Up ? 1 : WierszyNaStronie));
                    break;
                case Keys.Down:
                case Keys.PageDown:
                    if (ostatni && Stronicowanie) { ZglosZmianeStrony(e); return; }
                    // Down from row 8 of 10 moves to 9. PageDown from row 8 with 10 rows per page
                    // is capped at the last row, 9.
                    cel = Math.Min(lista.Count - 1, i + (e.KeyCode == Keys.Down ? 1 : WierszyNaStronie));
                    break;
                // Right only expands and never moves into a child.
                case Keys.Right: zaznaczony?.Expand(); break;
                case Keys.Left:
                    if (zaznaczony != null && zaznaczony.Expanded) zaznaczony.Collapse();
                    else if (zaznaczony?.ParentItem != null) zaznaczony.ParentItem.ZaznaczItem();
                    break;
                case Keys.Space:
                    if (CheckedListView && zaznaczony != null && zaznaczony.Level == 1)
                    {
                        zaznaczony.CheckBoxState = zaznaczony.CheckBoxState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
                        // SuppressKeyPress stops the space from also producing a KeyPress.
                        e.SuppressKeyPress = true;
                    }
                    break;
            }
            // Handled is set only when the selection actually moved, so unhandled keys still reach
            // outer handlers.
            if (cel != i && cel >= 0 && cel < lista.Count)
            {
                SetItemSelected(lista[cel], true, true, true);
                e.Handled = true;
            }
        }

        private void ZglosZmianeStrony(KeyEventArgs e)
        {
            e.Handled = true;
            // The owner gets the key, so it can tell first, last, previous or next page apart.
            ZmianaStrony?.Invoke(this, new StronaEventArgs(e.KeyCode));
        }
    }
}
