/*
 * Holds the data model behind ContainerListView: column headers, per-column sub-items, nested
 * items with their collections, and the event argument and delegate types the list raises. Every
 * mutable piece reports back to the owning list. Text and colour changes only repaint, while
 * width, visibility, expansion and collection changes call Zmiana so the list rebuilds its
 * displayed rows. An item finds its list by walking ParentItem up to a top-level item, whose
 * Wlasciciel is set when it enters the list's own Items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelroTro.Komponenty.TreeList
{
    public enum SortDataType { None, String, Integer, DateTime }

    public enum GridLines { None, Horizontal, Vertical, Both }

    public class StronaEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the key that triggered the page request.
        /// </summary>
        public StronaEventArgs(Keys klawisz) { Klawisz = klawisz; }
        public Keys Klawisz { get; private set; }
    }

    public delegate void StronaEventHandler(object sender, StronaEventArgs e);

    public class ContainerListViewEventArgs : EventArgs
    {
        public ContainerListViewEventArgs(ContainerListViewItem item, ContainerColumnHeader kolumna)
        {
            Item = item;
            ColumnHeader = kolumna;
        }
        public ContainerListViewItem Item { get; private set; }
        public ContainerColumnHeader ColumnHeader { get; private set; }
    }

    public delegate void ContainerListViewEventHandler(object sender, ContainerListViewEventArgs e);

    public class ContainerListViewCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// A handler sets Cancel to veto the expansion.
        /// </summary>
        public ContainerListViewCancelEventArgs(ContainerListViewItem item) { Item = item; }
        public ContainerListViewItem Item { get; private set; }
    }

    public delegate void ContainerListViewCancelEventHandler(object sender, ContainerListViewCancelEventArgs e);

    public class ContainerColumnHeader
    {
        private string text = "";
        private int width = 100;
        private bool visible = true;
        internal ContainerListView ListView;

        public string Text { get { return text; } set { text = value; ListView?.Invalidate(); } }
        /// <summary>
        /// Widths below 8 are raised to 8, so assigning 0 gives 8. Width and Visible call Zmiana
        /// because scroll range and filtering depend on them.
        /// </summary>
        public int Width { get { return width; } set { width = Math.Max(value, 8); ListView?.Zmiana(); } }
        public bool Visible { get { return visible; } set { visible = value; ListView?.Zmiana(); } }
        public ContentAlignment TextAlign { get; set; }
        public SortDataType SortDataType { get; set; }
        public SortOrder DefaultSortOrder { get; set; } = SortOrder.Ascending;
        public SortOrder SortOrder { get; set; } = SortOrder.Ascending;
        public bool OmitDefaultSortColumnClick { get; set; }
        /// <summary>
        /// Recomputed on every read by searching the collection. It is -1 when the header isn't in
        /// a list. Sub-items are looked up by this position.
        /// </summary>
        public int Index { get { return ListView == null ? -1 : ListView.Columns.IndexOf(this); } }
    }

    public class ContainerColumnHeaderCollection : Collection<ContainerColumnHeader>
    {
        private readonly ContainerListView lista;

        internal ContainerColumnHeaderCollection(ContainerListView lista) { this.lista = lista; }

        public ContainerColumnHeader Add(string text, int width, ContentAlignment textAlign)
        {
            ContainerColumnHeader kolumna = new ContainerColumnHeader { Text = text, Width = width, TextAlign = textAlign };
            Add(kolumna);
            return kolumna;
        }

        public ContainerColumnHeader Add(string text)
        {
            return Add(text, 100, ContentAlignment.MiddleLeft);
        }

        protected override void InsertItem(int index, ContainerColumnHeader item)
        {
            // The back-reference is set before insertion, so later property changes reach the list
            // and Index resolves.
            item.ListView = lista;
            base.InsertItem(index, item);
            lista.Zmiana();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            lista.Zmiana();
        }
    }

    public class ContainerListViewSubItem
    {
        private string text = "";
        internal ContainerListViewItem Wiersz;

        public string Text { get { return text; } set { text = value; Wiersz?.ListView?.Invalidate(); } }
    }

    /// <summary>
    /// Podelementy wiersza; każdy indeks kolumny ma swój podelement.
    /// </summary>
    public class ContainerListViewSubItemCollection
    {
        private readonly List<ContainerListViewSubItem> lista = new List<ContainerListViewSubItem>();
        private readonly ContainerListViewItem wiersz;

        internal ContainerListViewSubItemCollection(ContainerListViewItem wiersz) { this.wiersz = wiersz; }

        public ContainerListViewSubItem this[int index]
        {
            get
            {
                while (lista.Count <= index) lista.Add(new ContainerListViewSubItem { Wiersz = wiersz });
                return lista[index];
            }
        }

        public int Count { get { return lista.Count; } }
    }

    public class ContainerListViewItem
    {
        private CheckState checkBoxState;
        private Color backColor;
        internal ContainerListView Wlasciciel;

        public ContainerListViewItem(string text)
        {
            // SubItems must exist before Text is assigned, because the Text setter writes
            // SubItems[0].
            SubItems = new ContainerListViewSubItemCollection(this);
            // No list reference plus this item as parent: child collections reach the list through
            // this item.
            Items = new ContainerListViewItemCollection(null, this);
            Text = text;
        }

        /// <summary>
        /// Null is stored as an empty string, so filtering and sorting never see null text.
        /// </summary>
        public string Text { get { return SubItems[0].Text; } set { SubItems[0].Text = value ?? ""; } }
        public ContainerListViewSubItemCollection SubItems { get; private set; }
        public ContainerListViewItemCollection Items { get; private set; }
        public ContainerListViewItem ParentItem { get; internal set; }
        /// <summary>
        /// Recurses to the top-level ancestor, whose Wlasciciel holds the list. A detached tree
        /// yields null.
        /// </summary>
        public ContainerListView ListView { get { return ParentItem != null ? ParentItem.ListView : Wlasciciel; } }
        /// <summary>
        /// Top-level items are level 1, and each nesting adds one. Painting indents and places
        /// check boxes by this value.
        /// </summary>
        public int Level { get { return ParentItem == null ? 1 : ParentItem.Level + 1; } }
        public int Id { get; set; }
        public object Tag { get; set; }
        public bool Expanded { get; private set; }

        public Color BackColor { get { return backColor; } set { backColor = value; ListView?.Invalidate(); } }

        public CheckState CheckBoxState { get { return checkBoxState; } set { checkBoxState = value; ListView?.Invalidate(); } }

        public void Expand()
        {
            // Items without children never expand, and a second Expand is a no-op.
            if (Expanded || Items.Count == 0) return;
            ContainerListView lista = ListView;
            // A detached item expands without raising events. An attached one can be vetoed by
            // ItemExpanding.
            if (lista != null && !lista.PrzedRozwinieciu(this)) return;
            Expanded = true;
            // Zmiana runs before ItemExpanded, so handlers already see the child rows in the list.
            lista?.Zmiana();
            lista?.PoRozwinieciu(this, true);
        }

        public void Collapse()
        {
            // Collapsing cannot be vetoed, and its events follow the same Zmiana-first order.
            if (!Expanded) return;
            Expanded = false;
            ContainerListView lista = ListView;
            lista?.Zmiana();
            lista?.PoRozwinieciu(this, false);
        }

        public void ZaznaczItem()
        {
            ListView?.SetItemSelected(this, true, true, true);
        }

        public ContainerListViewItem NextVisibleItem { get { return ListView?.NastepnyWiersz(this); } }
    }

    public class ContainerListViewItemCollection : Collection<ContainerListViewItem>
    {
        private readonly ContainerListView lista;
        private readonly ContainerListViewItem rodzic;

        internal ContainerListViewItemCollection(ContainerListView lista, ContainerListViewItem rodzic)
        {
            this.lista = lista;
            this.rodzic = rodzic;
        }

        /// <summary>
        /// The top-level collection uses its own list reference. A child collection asks its parent
        /// item, which may be detached and return null.
        /// </summary>
        private ContainerListView Lista { get { return lista ?? rodzic.ListView; } }

        public ContainerListViewItem Add(string text)
        {
            ContainerListViewItem item = new ContainerListViewItem(text);
            Add(item);
            return item;
        }

        public ContainerListViewItem Insert(int index, string text)
        {
            ContainerListViewItem item = new ContainerListViewItem(text);
            Insert(index, item);
            return item;
        }

        internal void Uporzadkuj(IEnumerable<ContainerListViewItem> kolejnosc)
        {
            // The order is copied first because the sequence is usually OrderBy over this very
            // collection, and clearing first would empty it. Items is the base class's inner list,
            // so the overrides below are skipped. Selection and parent links survive sorting, and
            // Zmiana runs once.
            List<ContainerListViewItem> nowa = kolejnosc.ToList();
            Items.Clear();
            foreach (ContainerListViewItem item in nowa) Items.Add(item);
            Lista?.Zmiana();
        }

        protected override void InsertItem(int index, ContainerListViewItem item)
        {
            // Every insert rewires parent and owner. In a child collection Wlasciciel becomes
            // null, so ListView is always resolved through the parent.
            item.ParentItem = rodzic;
            item.Wlasciciel = lista;
            base.InsertItem(index, item);
            Lista?.Zmiana();
        }

        protected override void RemoveItem(int index)
        {
            // The list is told before removal, while the item's parent chain still connects to the
            // selection check in Usuwany.
            Lista?.Usuwany(this[index]);
            base.RemoveItem(index);
            Lista?.Zmiana();
        }

        protected override void ClearItems()
        {
            // Each item is reported before clearing, so a selected descendant of any cleared item
            // stops being selected.
            foreach (ContainerListViewItem item in this) Lista?.Usuwany(item);
            base.ClearItems();
            Lista?.Zmiana();
        }
    }
}
