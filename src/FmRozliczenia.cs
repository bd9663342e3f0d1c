/*
 * Shows and settles open items for a contractor on five tabs: receivables, liabilities, payment
 * cards, deposits and intermediary payers. Tabs the user has no right to are removed. Switching
 * tabs runs Odswiez, which sets rodzajRozl and that tab's contractor, then calls WczytajStrone.
 * WczytajStrone queries CLRozliczenia.WczytajWierzytelnosci through zaladujDane, parses the
 * pipe-separated rows in ZwrocSlownikRozliczen and fills the tree list in WypelnijTabeleRozliczen,
 * with payments as child rows. Rows are moved into the lower list clvRozliczeniaSplata and settled
 * by btSplata, btSplataListy or btSplataKwoty. These take rodzaSpl from the FmFormaSplaty dialog
 * before calling SplacWierzytelnosc, which saves each payment and queues cash amounts that
 * WystwaDokKasowy then issues as KP/KW documents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelroTro.Komponenty;
using SelroTro.Kontrahenci;
using SelroTro.ModulBazowy;
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;
using SelroTro.Zwrotnica;
using SelroTro.FormatkiOgolne;
using SelroTro.Dokumenty;
using SelroTro.Komponenty.TreeList;

namespace SelroTro.Rozliczenia
{
    /// <summary>
    /// Settlement module form. The parameterless constructor only fills module metadata. The object
    /// constructor builds the controls and loads data.
    /// </summary>
    public class FmRozliczenia : FmModulBazowy
    {
        /// <summary>
        /// Paging direction for WczytajStrone. Pierwsza and Ostatnia clear the list and load two
        /// pages from one end. Kolejna and Poprzednia append or prepend one page, and
        /// WypelnijTabeleRozliczen trims the opposite end once the list passes four pages.
        /// </summary>
        private enum Strona { Pierwsza, Kolejna, Poprzednia, Ostatnia};
        /// <summary>
        /// True when the repayment list holds both positive and negative values. It is set by
        /// SprawdzKompensate and PrzeniesWszystkie. btSplataKwoty_Click reads it to settle
        /// opposite-signed items with their full value before spreading the paid-in amount.
        /// </summary>
        private bool kompensata = false;
        /// <summary>
        /// Set to true once any item of kind "{" is moved to the repayment list, and passed to
        /// every FmFormaSplaty dialog. Nothing in this form sets it back to false, so it stays true
        /// for the rest of the form's life.
        /// </summary>
        private bool jest_dk = false;        
        /// <summary>
        /// Set in UstawUprawnienia when the user holds any of the six document-view rights. It
        /// gates the double-click preview and the visibility of the context-menu item that shows
        /// document lines.
        /// </summary>
        private bool prawoPodgladuPozycji;
        /// <summary>
        /// True when at least one tab survives the rights check in the constructor. When false, the
        /// constructor skips all setup and FmRozliczenia_Shown shows a message and closes the form.
        /// </summary>
        private bool czyTabIstnieje;

        /// <summary>
        /// Fills the FmModulBazowy metadata: localized name and description, menu type, icon, F8
        /// shortcut and module code. Both constructors call it first.
        /// </summary>
        private void KonstruktorModulu()
        {
            Nazwa = Teksty.ZwrocTekst(530);
            Opis = Teksty.ZwrocTekst(531);
            Wersja = "1.0";
            Instalacja = true;
            TypModulu = "Menu";
            Ikona = ListaIkon["Rozliczenia"];
            SkrotKlawiszowy = Keys.F8;
            Kod = "ROM";
        }

        /// <summary>
        /// Assigned only by UstawPoleSort. WczytajStrone also checks it for "data" or "termin" to
        /// decide whether the boundary sort value must be sent as ticks.
        /// </summary>
        private string poleSort = "";    //pole wg którego jest sortowana tabela
        /// <summary>
        /// Set to 'N' or 'T' by rBSplacone_CheckedChanged and passed to every query as the
        /// _splacona argument.
        /// </summary>
        private char Splacone = 'N'; //określa czy plki maja być splacone czy nie

        private CLRozliczenia.RodzajRozliczenia rodzajRozl; //Rodzaj rozliczenia wierzytelności, zobowiązania
        /// <summary>
        /// Overwritten from every FmFormaSplaty dialog. SplacWierzytelnosc reads this field rather
        /// than a parameter, so each settling path must assign it before paying any item.
        /// </summary>
        private CLRozliczenia.RodzajSplaty rodzaSpl;  // Określa czy spłacowane są wszystkie wierzytelności naraz, czy opycjąc wpłaconą kwotę

        /// <summary>
        /// Maps Wierz_id to the upper-list row moved to the repayment list. ZwrocSlownikRozliczen
        /// drops these ids from reloaded data so moved rows do not reappear above. btUsun_Click and
        /// the clear and settle paths remove entries again.
        /// </summary>
        private Dictionary<int, ContainerListViewItem> listaDoSplaty = new Dictionary<int, ContainerListViewItem>();  //Lista Rozliczeń do Spłacenia

        /// <summary>
        /// Keyed by settlement object with the cash amount as value. SplacWierzytelnosc and the
        /// overpayment paths fill it. WystwaDokKasowy empties it by assigning a new dictionary
        /// after issuing the documents.
        /// </summary>
        private Dictionary<CLRozliczenia, decimal> ListaDokKasKP;  //Lista dokumentów na które trzeba wystawić KP
        private Dictionary<CLRozliczenia, decimal> ListaDokKasKW;  //Lista dokumentów na które trzeba wystawić KW

        /// <summary>
        /// Mirror of the cash lists. It is filled only for a Wszystkie repayment when
        /// CLOgolne.KasaPolcard is set, and issued by the second half of WystwaDokKasowy.
        /// </summary>
        private Dictionary<CLRozliczenia, decimal> ListaDokPolcardKP;  //Lista dokumentów na które trzeba wystawić KP zwiazane z platnościami kartami
        private Dictionary<CLRozliczenia, decimal> ListaDokPolcardKW;  //Lista dokumentów na które trzeba wystawić KW zwiazane z platnościami kartami



        //Zmienne przechowawalcze w których beda zapisywane lokalnie id i skroty poszczególnych kontrahentów
        //po to aby mozna bylo oglądać pozostałe zestawienia w ramach niezamkniętego ekranu rozliczen bez ponownego
        //wywoływanai wszystkich danych od poczatku
        private int KontrWierz_id = 0;
        /// <summary>
        /// Each tab has its own id and short-name pair. Odswiez copies the pair of the newly
        /// selected tab into KontrId and KontrSkrot, and UstawKontrahenta writes the current values
        /// back into the slot of rodzajRozl. A contractor chosen on one tab is therefore still
        /// there when the user returns to it.
        /// </summary>
        private int KontrZob_id = 0;
        private int KontrPC_id = 0;
        private int KontrPob_id = 0;
        private int KontrKaucja_id = 0;
        private string KontrWierz_skrot = "";
        private string KontrZob_skrot = "";
        private string KontrPC_skrot = "";
        private string KontrPob_skrot = "";
        private string KontrKaucja_skrot = "";


        /// <summary>
        /// Branch ids passed to every query. The constructor seeds it with the current branch, and
        /// UstawKontekstFilii switches it between all branches of the user and the current branch
        /// alone.
        /// </summary>
        private List<int> ListaFilia_id = new List<int>();

        //slownik zawierajacy zaznaczone poz karty platnicze
        private Dictionary<int, CLRozliczenia> ZaznaczonePolCard = new Dictionary<int, CLRozliczenia>();

        //slownik zawierajacy zaznaczone poz platnik posredni
        private Dictionary<int, CLRozliczenia> ZaznaczonePobranie = new Dictionary<int, CLRozliczenia>();

        /// <summary>
        /// MinValue in both dates means no date range. btData_Click pre-fills the range dialog only
        /// when both dates are set.
        /// </summary>
        private DateTime dataOd = DateTime.MinValue;
        private DateTime dataDo = DateTime.MinValue;

        /// <summary>
        /// Typed filter text sent to the queries. clvRozliczenia_KeyPress builds it character by
        /// character. Column clicks, Escape and the clear-filter button empty it, and ZmianaSortu
        /// resyncs it from edFiltrSzukaj.
        /// </summary>
        private string filtr = "";

        /// <summary>
        /// True while the object constructor runs, so the change handlers of cbSplaconeCzesciowe
        /// and cbPosrednik do not reload during setup. It is reset only inside the branch that runs
        /// when a tab is available.
        /// </summary>
        private bool konstruktor;

        /// <summary>
        /// Full contractor record, set by the contractor picker and by UstawParametrModulu.
        /// tsbWezwanieDoZaplaty_Click refuses to continue while it is null.
        /// </summary>
        private CLKontrahent DaneKontrahenta;
        private CLAkcja anPozycje;

        /// <summary>
        /// Only fills module metadata. InitializeComponent is not called, so every control field
        /// and the four cash-document dictionaries stay null on this path.
        /// </summary>
        public FmRozliczenia()
        {
            KonstruktorModulu();
        }
        

        /// <summary>
        /// Builds the controls and removes each tab the user has no right to see. Only if at least
        /// one tab remains does it set permissions, build columns and load the first page.
        /// </summary>
        public FmRozliczenia(object o)
        {
            konstruktor = true;
            KonstruktorModulu();
            InitializeComponent();

            //Sprawdzanie czy jakas zakladka istnieje, poniewaz jest osobne prawo widoczności tych zakładek
            if (!CLAkcja.SprawdzPrawo("WIE"))
            {
                // splCWierzytelnosci is placed on this page by the designer. When the page is
                // removed, the lists reach the screen only after Odswiez re-parents the container
                // to whichever tab is selected.
                tcRozliczenia.TabPages.Remove(pageWierzytelnosci);
            }
            else
            {
                czyTabIstnieje = true;
            }

            if (!CLAkcja.SprawdzPrawo("ZOB"))
            {
                tcRozliczenia.TabPages.Remove(pageZobowiazania);
            }
            else
            {
                czyTabIstnieje = true;
            }

            if (!CLAkcja.SprawdzPrawo("KAR"))
            {
                tcRozliczenia.TabPages.Remove(pagePolCard);
            }
            else
            {
                czyTabIstnieje = true;
            }

            if (!CLAkcja.SprawdzPrawo("KAU"))
            {
                tcRozliczenia.TabPages.Remove(pageKaucje);
            }
            else
            {
                czyTabIstnieje = true;
            }

            if (!CLAkcja.SprawdzPrawo("POS"))
            {
                tcRozliczenia.TabPages.Remove(pagePobranie);
            }
            else
            {
                czyTabIstnieje = true;
            }

            if (czyTabIstnieje)
            {
                // Runs before any data is loaded, so the buttons start in the state for an empty
                // repayment list.
                this.UstawUprawnienia();

                // Default scope: only the branch currently selected in the program.
                ListaFilia_id.Add(CLOgolne.AktualnieWybranaFilia);

                this.Text = Nazwa;
                PrzypiszTekstyDoKontrolek();
                // Creates both lists' columns. Its own ZmianaSortu(9) call sends no query here,
                // because the list is still empty and nothing is selected.
                StworzTabele();
                splCWierzytelnosci.Panel2Collapsed = true;
                // Column 9 is the initial sort column. ZmianaSortu(9) then turns it into the
                // poleSort value used by the server query.
                clvRozliczenia.Sort(9, true, true);
                ZmianaSortu(9);

                // The search box replaces edFiltr only in unpaid, checkbox mode, where
                // WczytajStrone swaps the two.
                edFiltrSzukaj.Visible = false;

                // Starting values that Odswiez replaces per tab, and that each FmFormaSplaty
                // dialog replaces for rodzaSpl.
                rodzajRozl = CLRozliczenia.RodzajRozliczenia.Wierzytelnosci;
                rodzaSpl = CLRozliczenia.RodzajSplaty.Przelew;

                // Restores the saved "partly paid" setting; FmRozliczenia_FormClosed stores it
                // again. Because konstruktor is still true, the checkbox handler returns without
                // reloading.
                cbSplaconeCzesciowe.Checked = CLConfig.OdczytajWartosc("SplaconeCzesciowe") == "T";
                // Calls the radio handler directly with rbNieSplacone as sender, so Splacone
                // becomes 'N', column 15 becomes unsortable and a first page is loaded. The e
                // argument is not read by the handler.
                rBSplacone_CheckedChanged(rbNieSplacone, null);


                // The dictionaries are created only here. Every settling path expects them to
                // exist.
                ListaDokKasKP = new Dictionary<CLRozliczenia, decimal>();
                ListaDokKasKW = new Dictionary<CLRozliczenia, decimal>();
                ListaDokPolcardKP = new Dictionary<CLRozliczenia, decimal>();
                ListaDokPolcardKW = new Dictionary<CLRozliczenia, decimal>();


                // Payment methods come as a dictionary: the Key is used as the value and the Value
                // is displayed. Odswiez rebinds the combo per tab, and uses the intermediary
                // dictionary on the Pobranie tab.
                cbPosrednik.DataSource = new BindingSource(SposobPlatnosci.ZwrocSposobyPlatnosciRozliczenia(), null);
                cbPosrednik.DisplayMember = "Value";
                cbPosrednik.ValueMember = "Key";

                // From here on, changes to cbSplaconeCzesciowe and cbPosrednik reload the list.
                konstruktor = false;

                // Blocks typing a minus sign while the total arrears are zero or positive. A
                // negative amount is then possible only when the arrears themselves are negative.
                this.edWplaconaKwota.KeyPress += new KeyPressEventHandler(this.edWplaconaKwota_KeyPress);
                // Mono lays a ToolStripTextBox out as wide as its text (an empty box is 0 px) and an open
                // drop-down takes Enter's KeyDown, so only KeyUp reaches tsedZwlokaIle.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    // Pins the box to its designed width of 150 px so an empty box stays usable.
                    this.edWplaconaKwota.TextBox.MinimumSize = new Size(this.edWplaconaKwota.Size.Width, 0);
                    // The designer already wires KeyDown. If both events arrive, the first clears
                    // the box, so the second finds no number and only hides the drop-down.
                    this.tsedZwlokaIle.KeyUp += new KeyEventHandler(this.tsedZwlokaIle_KeyDown);
                }

                // Full refresh for the tab that ended up selected after tab removal.
                Odswiez();
            }
        }

        private void edWplaconaKwota_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Spaces are stripped because totals are written with space digit grouping, for
            // example "1 234" plus decimals. decimal.Parse throws if the field holds text that is
            // not a number.
            decimal zaleglosc = decimal.Parse(this.edZaleglosc.Text.Replace(" ", ""));
            if (zaleglosc < 0)
            {
                return;
            }

            if (e.KeyChar == '-')
            {
                e.Handled = true;
            }
        }

        private void UstawUprawnienia()
        {
            // Paying needs any one of the three RS* rights and is never offered in the history
            // (paid) view.
            bool prawoSplaty = (CLAkcja.SprawdzPrawo("RSK") || CLAkcja.SprawdzPrawo("RSP") || CLAkcja.SprawdzPrawo("RSC")) && !rbSplacone.Checked;

            // The amount box and the list buttons are usable only when the repayment list has
            // rows. btUsun is enabled only when a row in it is also selected.
            if (clvRozliczeniaSplata.Items.Count == 0)
            {
                tsBtSplata.Enabled = prawoSplaty;
                edWplaconaKwota.Enabled = false;
                btWyczysc.Enabled = false;
                btUsun.Enabled = false;
            }
            else
            {
                tsBtSplata.Enabled = prawoSplaty;
                edWplaconaKwota.Enabled = true;
                btWyczysc.Enabled = true;
                if (clvRozliczeniaSplata.SelectedItems.Count > 0)
                {
                    btUsun.Enabled = true;
                }
            }

            btSplata.Enabled = prawoSplaty;

            // Level 2 rows are the payment children added under each settlement. Only such a row
            // can be deleted, and only with the ROU right.
            if (clvRozliczenia.SelectedItems.Count == 0 || clvRozliczenia.SelectedItems[0].Level != 2)
            {
                btUsunSplate.Enabled = false;
            }
            else
            {
                btUsunSplate.Enabled = CLAkcja.SprawdzPrawo("ROU");
            }

            // The "all branches" toggle needs the ROF right.
            btKontekstFilii.Enabled = CLAkcja.SprawdzPrawo("ROF");

            // The same six codes checked per document kind in
            // SprawdzUprawnienieWyswietlaniaPozycji. Having any one of them turns on the preview;
            // once set, it stays true.
            if (CLAkcja.SprawdzPrawo("FAP") || CLAkcja.SprawdzPrawo("PAP") || CLAkcja.SprawdzPrawo("KFP") ||
                CLAkcja.SprawdzPrawo("KPP") || CLAkcja.SprawdzPrawo("PZP") || CLAkcja.SprawdzPrawo("ZDP"))
            {
                prawoPodgladuPozycji = true;
            }
        }

        /// <summary>
        /// Maps a document kind letter to its view right, for example "F" to FAP and "Z" to ZDP, so
        /// a preview is checked against the right for that kind.
        /// </summary>
        private bool SprawdzUprawnienieWyswietlaniaPozycji(string rodzaj)
        {
            string nr = "";

            switch (rodzaj)
            {
                case "F": nr = "FAP"; break;
                case "G": nr = "PAP"; break;
                case "K": nr = "KFP"; break;
                case "T": nr = "KPP"; break;
                case "D": nr = "PZP"; break;
                case "Z": nr = "ZDP"; break;
            }

            return CLAkcja.SprawdzPrawo(nr);
        }

        /// <summary>
        /// Overwrites designer captions with localized texts looked up by number. The constructor
        /// calls it once.
        /// </summary>
        private void PrzypiszTekstyDoKontrolek()
        {
            rbNieSplacone.Text = Teksty.ZwrocTekst(542);
            rbSplacone.Text = Teksty.ZwrocTekst(543);
            chbPrzeterminowane.Text = Teksty.ZwrocTekst(544);
            lbWartWierz.Text = Teksty.ZwrocTekst(545);
            lbZalegl.Text = Teksty.ZwrocTekst(529);
            lbNadplata.Text = Teksty.ZwrocTekst(546);
            lbDoSplaty.Text = Teksty.ZwrocTekst(547);
            lbWplacono.Text = Teksty.ZwrocTekst(548);
            this.pageWierzytelnosci.Text = Teksty.ZwrocTekst(756);
            this.pageZobowiazania.Text = Teksty.ZwrocTekst(549);
            btZamknij.Text = Teksty.ZwrocTekst(109);
            cbSplaconeCzesciowe.Text = Teksty.ZwrocTekst(1435);
            cmiNumerPrzewozowy.Text = Teksty.ZwrocTekst(1449);
            cmiPozycje.Text = Teksty.ZwrocTekst(359);
        }

        /// <summary>
        /// Re-sorts the upper list by a clicked column. UstawPoleSort rejects columns the server
        /// cannot sort by, and those leave the list untouched.
        /// </summary>
        private void ZmianaSortu(int kol)
        {
            if (!UstawPoleSort(kol)) return;
            clvRozliczenia.Sort(kol, false, true);

            // A server reload in the new order happens only when a row is selected. Its id is
            // passed as the starting document.
            if (clvRozliczenia.Items.Count > 0
                && clvRozliczenia.SelectedItems.Count > 0
                && clvRozliczenia.SelectedItems[0].Tag != null)
            {
                int wierz_id = 0;

                // A selected payment child carries a CLSplata tag, so the parent settlement's id
                // is used instead.
                if (clvRozliczenia.SelectedItems[0].Tag is CLRozliczenia)
                {
                    wierz_id = ((CLRozliczenia)clvRozliczenia.SelectedItems[0].Tag).Wierz_id;
                }
                else if (clvRozliczenia.SelectedItems[0].ParentItem.Tag is CLRozliczenia)
                {
                    wierz_id = ((CLRozliczenia)clvRozliczenia.SelectedItems[0].ParentItem.Tag).Wierz_id;
                }

                // Takes the filter from the search box, not from edFiltr, for this reload.
                filtr = edFiltrSzukaj.Text;
                bool plikiCzesciowe = cbSplaconeCzesciowe.Checked;
                // 0 when the combo is hidden, the selected key when something is chosen, and -1
                // when the combo is visible but empty, as after the Pobranie tab finds no
                // intermediaries. The same rule is repeated in WczytajStrone,
                // zaladujWszystkieWierzytelnosci and ZaladujListeKlawisz.
                int sposPlat = 0;
                if (cbPosrednik.Visible)
                {
                    if (cbPosrednik.SelectedIndex > -1)
                    {
                        sposPlat = (int)cbPosrednik.SelectedValue;
                    }
                    else
                    {
                        sposPlat = -1;
                    }
                }
                
                // Loads two pages. With the page size of 50 set in StworzTabele, that is 100 rows.
                string[] lista = zaladujDane(wierz_id, poleSort, "", Strona.Pierwsza, rodzajRozl,
                                             clvRozliczenia.RozmiarStrony * 2, KontrId, Splacone,
                                             plikiCzesciowe, sposPlat, filtr, "", "");

                WypelnijTabeleRozliczen(ZwrocSlownikRozliczen(lista), Strona.Pierwsza,
                                        clvRozliczenia.RozmiarStrony * 2);
            }

            clvRozliczenia.MoveSelectionTop();
        }

        /// <summary>
        /// Maps a list column to the database column used for server-side sorting. It returns false
        /// for columns with no mapping and for the payment date in the unpaid view, where unpaid
        /// rows have no date. It also shows the date-range button for date columns and disables
        /// typed filtering for them.
        /// </summary>
        private bool UstawPoleSort(int kol)
        {
            bool ok = true;

            edFiltr.Enabled = true;
            switch ((CLRozliczenia.KolumnyRozliczenia) kol)
            {
                case CLRozliczenia.KolumnyRozliczenia.NumerDok:
                    // On the liabilities tab, column 0 shows the supplier invoice number
                    // (WypelnijTabeleRozliczen swaps columns 0 and 3), so the sort field is
                    // swapped the same way.
                    if (tcRozliczenia.SelectedTab == pageZobowiazania)
                    { poleSort = "nr_fakt_dostawcy"; }
                    else
                    { poleSort = "numer"; }
                    btData.Visible = false;
                    break;           
                case CLRozliczenia.KolumnyRozliczenia.DataWystawienia:
                    poleSort = "data_wystawienia";
                    btData.Visible = true;
                    edFiltr.Enabled = false;
                    break;
                case CLRozliczenia.KolumnyRozliczenia.TerminPlatnosci:
                    poleSort = "termin_platnosci";
                    btData.Visible = true;
                    edFiltr.Enabled = false;
                    break;
                case CLRozliczenia.KolumnyRozliczenia.DataSplaty:
                    // Unpaid rows have no payment date, so sorting by it is refused and poleSort
                    // keeps its old value.
                    if (rbNieSplacone.Checked)
                    {
                        ok = false;
                    }
                    else
                    {
                        poleSort = "data_splaty";
                        btData.Visible = true;
                        edFiltr.Enabled = false;
                    }
                    break;
                case CLRozliczenia.KolumnyRozliczenia.Skrot:
                    poleSort = "kontr_skrot";
                    btData.Visible = false;
                    break;
                // Mirror of the NumerDok case: on the liabilities tab this column holds the
                // internal number.
                case CLRozliczenia.KolumnyRozliczenia.FaktDostawcy:
                    if (tcRozliczenia.SelectedTab == pageZobowiazania)
                    { poleSort = "numer"; }
                    else
                    { poleSort = "nr_fakt_dostawcy"; }
                    btData.Visible = false;
                    break;
                case CLRozliczenia.KolumnyRozliczenia.Fiks:
                    poleSort = "kontr_fiks";
                    btData.Visible = false;
                    break;
                case CLRozliczenia.KolumnyRozliczenia.Nip:
                    poleSort = "kontr_nip";
                    btData.Visible = false;
                    break;
                case CLRozliczenia.KolumnyRozliczenia.NumerPrzewozowy:
                    poleSort = "numer_przewozowy";
                    btData.Visible = false;
                    break;
                // Other columns, such as amounts, are not server-sortable. btData keeps its
                // previous visibility, and if it is still shown, typed filtering stays disabled.
                default: 
                    ok = false;
                    if (btData.Visible)
                        edFiltr.Enabled = false;
                    break;
            }
            return ok;
        }


        /// <summary>
        /// Rebuilds both lists' columns on every Odswiez and restores the per-tab layout. The sort
        /// columns are reset afterwards.
        /// </summary>
        private void StworzTabele()
        {
            // Column positions are fixed by the order of the Add calls and WypelnijTabeleRozliczen
            // relies on them. 0 document number, 1 transport number, 2 hidden Doksp_id, 3 supplier
            // invoice, 4 short name, 5 NIP, 6 Konto_FK, 7 value in PLN, 8 issue date, 9 due date,
            // 10 net, 11 VAT, 12 days overdue, 13 paid, 14 remaining, 15 payment date, 16 payment
            // method, 17 import, 18 branch, 19 remarks, 20 user, 21 linked document.
            clvRozliczenia.RozmiarStrony = 50;         
            this.clvRozliczenia.Columns.Clear();
            this.clvRozliczeniaSplata.Columns.Clear();

            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(229), 140, ContentAlignment.MiddleLeft).SortDataType = SortDataType.String;
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(1449), 140, ContentAlignment.MiddleLeft).SortDataType = SortDataType.String;
            clvRozliczenia.Columns.Add("").SortDataType = SortDataType.Integer;
            clvRozliczenia.Columns[2].Visible = false;
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(231), 130, ContentAlignment.MiddleLeft).Visible = false;
            clvRozliczenia.Columns[3].SortDataType = SortDataType.String;
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(107), 130, ContentAlignment.MiddleLeft).SortDataType = SortDataType.String;
            clvRozliczenia.Columns.Add(ProfiResource.NIP, 100, ContentAlignment.MiddleLeft).SortDataType = SortDataType.String;
            clvRozliczenia.Columns.Add("Fiks", 100, ContentAlignment.MiddleLeft).SortDataType = SortDataType.String;
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(242), 120, ContentAlignment.MiddleRight);
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(187), 100, ContentAlignment.MiddleCenter).SortDataType = SortDataType.DateTime;
            // Date columns sort newest first by default.
            clvRozliczenia.Columns[8].DefaultSortOrder = SortOrder.Descending;
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(191), 100, ContentAlignment.MiddleCenter).SortDataType = SortDataType.DateTime;
            clvRozliczenia.Columns[9].DefaultSortOrder = SortOrder.Descending;
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(189), 100, ContentAlignment.MiddleRight);
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(690), 100, ContentAlignment.MiddleRight);
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(526), 80, ContentAlignment.MiddleCenter);
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(527), 120, ContentAlignment.MiddleRight);
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(529), 120, ContentAlignment.MiddleRight);
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(528), 100, ContentAlignment.MiddleCenter).SortDataType = SortDataType.DateTime;
            clvRozliczenia.Columns[15].DefaultSortOrder = SortOrder.Descending;
            clvRozliczenia.Columns.Add(ProfiResource.SposobPlatnosci, 120, ContentAlignment.MiddleCenter);
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(933), 50, ContentAlignment.MiddleCenter);
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(409), 150, ContentAlignment.MiddleLeft).Visible = false; //Oddział
            clvRozliczenia.Columns.Add(ProfiResource.Uwagi, 200, ContentAlignment.MiddleLeft); //Uwagi
            clvRozliczenia.Columns.Add(Teksty.ZwrocTekst(133), 100, ContentAlignment.MiddleLeft);
            clvRozliczenia.Columns.Add("Nr dokumentu powiązanego", 130, ContentAlignment.MiddleLeft).Visible = true;

            clvRozliczenia.Columns[2].Visible = false;
            clvRozliczenia.Columns[8].DefaultSortOrder = SortOrder.Descending;
            clvRozliczenia.Columns[9].DefaultSortOrder = SortOrder.Descending;
            clvRozliczenia.Columns[15].DefaultSortOrder = SortOrder.Descending;

            //Ukrywam niepotrzebne kolumny
            if (czyTabIstnieje)
            {
                // The transport number column is shown only on the intermediary-payer tab. On the
                // liabilities tab, column 3 becomes visible with a different caption because it
                // then holds the internal document number.
                if (tcRozliczenia.SelectedTab != pagePobranie) clvRozliczenia.Columns[1].Visible = false;
                if (tcRozliczenia.SelectedTab == pageZobowiazania)
                {
                    clvRozliczenia.Columns[3].Visible = true;
                    clvRozliczenia.Columns[3].Text = Teksty.ZwrocTekst(360);
                }
            }
            // The layout key is built from the tab index, for example "rozl1" for the second tab.
            clvRozliczenia.UstawKolumny("rozl" + tcRozliczenia.SelectedIndex.ToString());


            // Repayment list columns: 0 document, 1 supplier invoice, 2 due date, 3 net, 4 VAT, 5
            // value, 6 paid, 7 remaining. WypelnijListeSplaty fills them in this order.
            clvRozliczeniaSplata.Columns.Add(Teksty.ZwrocTekst(229), 120, ContentAlignment.MiddleLeft);
            clvRozliczeniaSplata.Columns.Add(Teksty.ZwrocTekst(231), 120, ContentAlignment.MiddleLeft);
            clvRozliczeniaSplata.Columns.Add(Teksty.ZwrocTekst(191), 100, ContentAlignment.MiddleCenter).SortDataType = SortDataType.DateTime;
            clvRozliczeniaSplata.Columns.Add(Teksty.ZwrocTekst(2257), 120, ContentAlignment.MiddleRight);
            clvRozliczeniaSplata.Columns.Add(Teksty.ZwrocTekst(2256), 120, ContentAlignment.MiddleRight);
            clvRozliczeniaSplata.Columns.Add(Teksty.ZwrocTekst(242), 120, ContentAlignment.MiddleRight);
            clvRozliczeniaSplata.Columns.Add(Teksty.ZwrocTekst(527), 120, ContentAlignment.MiddleRight);
            clvRozliczeniaSplata.Columns.Add(Teksty.ZwrocTekst(529), 150, ContentAlignment.MiddleRight);

            // The repayment list stays fixed on due date, ascending. btSplataKwoty_Click depends
            // on this, because it spends the paid-in amount on the earliest due item first.
            clvRozliczeniaSplata.FixedSortColumn = 2;
            clvRozliczeniaSplata.Columns[2].DefaultSortOrder = SortOrder.Ascending;
            clvRozliczeniaSplata.Columns[2].OmitDefaultSortColumnClick = true;
            if (czyTabIstnieje)
                if (tcRozliczenia.SelectedTab != pageZobowiazania) clvRozliczeniaSplata.Columns[1].Visible = false;

            clvRozliczeniaSplata.Sort(2, false, true);
            // poleSort from column 2 is overwritten by ZmianaSortu(9) whenever column 9 is
            // accepted.
            UstawPoleSort(2);
            ZmianaSortu(9);
        }

        /// <summary>
        /// Switches between all branches the user may see and the current branch alone. Column 18
        /// (branch) is shown only in the wide mode, and the list is reloaded from the first page.
        /// </summary>
        private void UstawKontekstFilii()
        {
            if (btKontekstFilii.Checked)
            {
                ListaFilia_id = new List<int>();

                foreach (Int32 key in CLListaFilii.ZwrocSlownikIdFilia(true, CLUzytkownik.Uzytkownik).Keys)
                {
                    ListaFilia_id.Add(key);
                }
                clvRozliczenia.Columns[18].Visible = true;
            }
            else
            {
                ListaFilia_id = new List<int>();
                ListaFilia_id.Add(CLOgolne.AktualnieWybranaFilia);
                clvRozliczenia.Columns[18].Visible = false;
            }
            WczytajStrone(Strona.Pierwsza);
        }

        /// <summary>
        /// Translates the list's paging keys: Up and PageUp both mean the previous page, Down and
        /// PageDown the next page. Any other key loads the first page.
        /// </summary>
        private void clvRozliczenia_ZmianaStrony(object sender, StronaEventArgs e)
        {
            Strona rStrona = Strona.Pierwsza;

            switch (e.Klawisz)
            {
                case Keys.Home: rStrona = Strona.Pierwsza; break;
                case Keys.End: rStrona = Strona.Ostatnia; break;
                case Keys.Up: rStrona = Strona.Poprzednia; break;
                case Keys.PageUp: rStrona = Strona.Poprzednia; break;
                case Keys.Down: rStrona = Strona.Kolejna; break;
                case Keys.PageDown: rStrona = Strona.Kolejna; break;
            }

            WczytajStrone(rStrona);
        }

        /// <summary>
        /// Central loader. With a contractor chosen, or on the card tab, the unpaid view becomes an
        /// unpaged checkbox list with the repayment panel. Otherwise the list is paged and the
        /// panel is hidden. It then loads rows in the requested direction.
        /// </summary>
        private void WczytajStrone(Strona str)
        {
            string[] lista = new string[0];
            int wierz_id;
            string wart_sort = "";    //wartosc kolumny sortującej
            int ile = clvRozliczenia.RozmiarStrony;
            // Index of the column whose text on the boundary row is sent as the paging cursor. A
            // fixed sort column, when set (not -1), takes precedence.
            int indexSort = clvRozliczenia.SortColumns[0].Index;
            if (clvRozliczenia.FixedSortColumn != -1)
            {
                indexSort = clvRozliczenia.FixedSortColumn;
            }

            bool plikiCzesciowe = cbSplaconeCzesciowe.Checked;
            int sposPlat = 0;
            if (cbPosrednik.Visible)
            {
                if (cbPosrednik.SelectedIndex > -1)
                {
                    sposPlat = (int)cbPosrednik.SelectedValue;
                }
                else
                {
                    sposPlat = -1;
                }
            }

            // The card tab may list unpaid items for all contractors. Every other tab needs a
            // contractor before checkboxes and the repayment panel appear.
            if (KontrId != 0 || 
                (KontrId == 0 && this.rodzajRozl == CLRozliczenia.RodzajRozliczenia.KartyPlatnicze))
            {
                if (rbNieSplacone.Checked)
                {
                    clvRozliczenia.CheckedListView = true;
                    clvRozliczenia.Stronicowanie = false;
                    edFiltr.Visible = false;
                    edFiltrSzukaj.Visible = true;

                    clvRozliczenia.FilterTextBox = edFiltrSzukaj;

                    // Effectively "load everything" for one contractor. Because paging is off, the
                    // two-page request for Pierwsza asks for up to 2,000,000 rows.
                    ile = 1000000;
                    
                    if (rodzajRozl != CLRozliczenia.RodzajRozliczenia.Kaucje)
                    {
                        splCWierzytelnosci.Panel2Collapsed = false;

                        // Every reload in this mode resets the totals and empties the repayment
                        // list and listaDoSplaty. Rows already moved down therefore return to the
                        // upper list.
                        edWartoscWierzytelnosci.Text = "0.00";
                        edZaleglosc.Text = "0.00";
                        edDoSplaty.Text = "0.00";
                        edVat.Text = "0.00";
                        edNetto.Text = "0.00";
                    
                        //nadpłata
                        edNadplata.Text = "0.00";

                        // The contractor's overpayment is fetched from the server and shown with
                        // space grouping.
                        decimal nadplata = CLRozliczenia.ZwrocNadplateKontrahenta(KontrId);

                        edNadplata.Text = nadplata.ToString("### ### ##0.00");

                        // Paying out the overpayment needs a non-zero amount and the RON right.
                        btZwrocNadplate.Enabled = (nadplata != 0 && CLAkcja.SprawdzPrawo("RON"));

                        this.clvRozliczeniaSplata.Items.Clear();
                        listaDoSplaty.Clear();
                        edWplaconaKwota.Text = "";
                    }
                }

                // History view: paging is on and edFiltr filters through the query instead of the
                // local search box.
                if (rbSplacone.Checked)
                {
                    clvRozliczenia.CheckedListView = false;
                    clvRozliczenia.Stronicowanie = true;
                    edFiltr.Visible = true;
                    edFiltrSzukaj.Visible = false;
                    clvRozliczenia.FilterTextBox = null;
                }
            }
            else
            {
                clvRozliczenia.CheckedListView = false;
                clvRozliczenia.Stronicowanie = true;
                edFiltr.Visible = true;
                edFiltrSzukaj.Visible = false;
                clvRozliczenia.FilterTextBox = null;
                // Without a contractor, the repayment panel is hidden on every tab except cards.
                splCWierzytelnosci.Panel2Collapsed = true;
            }

            switch (str)
            {
                case Strona.Pierwsza:
                    lista = zaladujDane(0, poleSort, "", Strona.Pierwsza, rodzajRozl, (ile * 2), KontrId, Splacone, plikiCzesciowe, sposPlat, filtr, "", "");
                    WypelnijTabeleRozliczen(ZwrocSlownikRozliczen(lista), Strona.Pierwsza, ile * 2);
                    break;
                case Strona.Kolejna:
                    // Keyset paging: the id and sort value of the last visible row mark where the
                    // next page starts.
                    wierz_id = clvRozliczenia.LastVisibleItem.Id;
                    wart_sort = clvRozliczenia.LastVisibleItem.SubItems[indexSort].Text;
                    // Date columns are shown as short dates. They are parsed back with the
                    // ToDateTime extension and sent as a Ticks string.
                    if (poleSort.Contains("data") || poleSort.Contains("termin"))
                    {
                        wart_sort = wart_sort.ToDateTime().Ticks.ToString();
                    }

                    lista = zaladujDane(wierz_id, poleSort, wart_sort, Strona.Kolejna, rodzajRozl, ile, KontrId,
                                        Splacone, plikiCzesciowe, sposPlat, filtr, "", "");
                    WypelnijTabeleRozliczen(ZwrocSlownikRozliczen(lista), Strona.Kolejna, ile);
                    break;
                case Strona.Poprzednia:
                    // Same cursor as Kolejna, taken from the first visible row, for a backward
                    // read.
                    wierz_id = clvRozliczenia.FirstVisibleItem.Id;
                    wart_sort = clvRozliczenia.FirstVisibleItem.SubItems[indexSort].Text;
                    if (poleSort.Contains("data") || poleSort.Contains("termin"))
                    {
                        wart_sort = wart_sort.ToDateTime().Ticks.ToString();
                    }

                    lista = zaladujDane(wierz_id, poleSort, wart_sort, Strona.Poprzednia, rodzajRozl, ile, KontrId,
                                        Splacone, plikiCzesciowe, sposPlat, filtr, "", "");
                    WypelnijTabeleRozliczen(ZwrocSlownikRozliczen(lista), Strona.Poprzednia, ile);
                    break;
                case Strona.Ostatnia:
                    // Loads the final two pages. zaladujDane turns this into a backward read with
                    // its last-page flag set.
                    lista = zaladujDane(0, poleSort, "", Strona.Ostatnia, rodzajRozl, (ile * 2), KontrId, Splacone, plikiCzesciowe, sposPlat, filtr, "", "");
                    WypelnijTabeleRozliczen(ZwrocSlownikRozliczen(lista), Strona.Ostatnia, ile * 2);
                    break;
            }

            // In unpaged mode the list is re-sorted locally by its current sort column after the
            // load.
            if (!clvRozliczenia.Stronicowanie)
            {
                if (clvRozliczenia.SortColumns.Length > 0)
                {
                    clvRozliczenia.Sort(true);
                }
            }
        }

        /// <summary>
        /// Turns the server's pipe-separated lines into settlement objects keyed by Wierz_id. The
        /// first occurrence of an id wins, and ids already in listaDoSplaty are dropped. An empty
        /// array gives an empty dictionary. A first field that is not an integer makes Int32.Parse
        /// throw.
        /// </summary>
        private Dictionary<int, CLRozliczenia> ZwrocSlownikRozliczen(string[] lista)
        {
            Dictionary<int, CLRozliczenia> slownik = new Dictionary<int, CLRozliczenia>();

            foreach (string linia in lista)
            {
                String[] tmp = linia.Split(new char[] { '|' });
                CLRozliczenia rozl;
                //sprawdzanie czy obiekty sa zdublowane
                if (!slownik.TryGetValue(Int32.Parse(tmp[0]), out rozl))
                {
                    rozl = new CLRozliczenia(tmp);
                    if (listaDoSplaty.Count > 0)
                    {
                        if (!listaDoSplaty.ContainsKey(rozl.Wierz_id))
                        {
                            slownik.Add(rozl.Wierz_id, rozl);
                        }
                    }
                    else
                    {
                        slownik.Add(rozl.Wierz_id, rozl);
                    }
                }
            }

            return slownik;
        }

        /// <summary>
        /// Adds the rows to the upper list for the given direction, then restores remembered
        /// checkboxes, loads payment children in one call and restores the selection.
        /// </summary>
        private void WypelnijTabeleRozliczen(Dictionary<int, CLRozliczenia> slownik_rozliczen, Strona strona, int ile)
        {
            List<int> lista_id = new List<int>();

            if (tcRozliczenia.SelectedTab == pagePolCard)
            {
                // Checkboxes on the current rows are stored before the list is cleared, so checks
                // survive paging on the card and intermediary tabs.
                ZapamietajZaznaczonePolcard();
            }

            if (tcRozliczenia.SelectedTab == pagePobranie)
            {
                ZapamietajZaznaczonePobranie();
            }

            // Only full reloads clear the list. Kolejna and Poprzednia add to what is already
            // shown.
            if (strona == Strona.Pierwsza | strona == Strona.Ostatnia)
            {
                clvRozliczenia.Items.Clear();
            }

            // An empty result leaves a cleared list for first and last page loads, and leaves the
            // list unchanged when paging forward or back.
            if (slownik_rozliczen.Count == 0)
            {
                return;
            }

            ContainerListViewItem item_selected = null;
            if (clvRozliczenia.SelectedItems.Count > 0)
            {
                item_selected = clvRozliczenia.SelectedItems[0];
            }

            clvRozliczenia.BeginUpdate();

            UstawUprawnienia();

            foreach (CLRozliczenia rozl in slownik_rozliczen.Values)
            {
                ContainerListViewItem item_add = null;

                switch (strona)
                {
                    case Strona.Kolejna:
                        item_add = clvRozliczenia.Items.Add("");
                        // The window holds at most four pages, 200 rows at the default size. A
                        // forward append removes rows from the top, and a backward insert removes
                        // them from the bottom.
                        if (clvRozliczenia.Items.Count > clvRozliczenia.RozmiarStrony * 4)
                        {
                            clvRozliczenia.Items.Remove(clvRozliczenia.FirstVisibleItem);
                        }
                        break;
                    case Strona.Pierwsza:
                        item_add = clvRozliczenia.Items.Add("");
                        break;
                    case Strona.Poprzednia:
                        item_add = clvRozliczenia.Items.Insert(0, "");
                        if (clvRozliczenia.Items.Count > clvRozliczenia.RozmiarStrony * 4)
                        {
                            clvRozliczenia.Items.Remove(clvRozliczenia.LastVisibleItem);
                        }
                        break;
                    case Strona.Ostatnia:
                        item_add = clvRozliczenia.Items.Insert(0, "");
                        break;
                }
                item_add.Id = rozl.Wierz_id;
                item_add.Tag = rozl;

                // Collects the ids that have payments, so all their payments are fetched with one
                // CLSplata.ZwrocSlownikSplat call after the loop.
                if (rozl.ListaSplat != null && !lista_id.Contains(rozl.Wierz_id))
                {
                    lista_id.Add(rozl.Wierz_id);
                }

                string dataSplaty = "";             
                // Days overdue: for an unpaid row, due date to today; for a paid row, due date to
                // payment date. For example, due 10 days ago and unpaid gives 10, and a due date
                // still in the future is clamped to 0.
                DateTime data = DateTime.Now.Date;
                if (rozl.Splacona)
                {
                    dataSplaty = rozl.DataSplaty.ToShortDateString();
                    data = rozl.DataSplaty;
                }
                
                TimeSpan ts = data - rozl.TerminPlatnosci.Date;
                int zwloka = (int)ts.TotalDays;
                if (zwloka < 0)
                    zwloka = 0;

                // The remaining amount uses the document-currency value, while column 7 shows the
                // PLN value.
                decimal doSplaty = rozl.Wartosc - rozl.Splacona_kwota;

                // Kind "Z" has its net and VAT negated on the object itself. PodsumujRozliczenia
                // later sums these flipped values. Each reload creates new objects from the server
                // strings, so the sign is flipped only once per object.
                if (rozl.Rodzaj_Dok.ToString() == "Z")
                {
                    rozl.Netto = rozl.Netto * -1;
                    rozl.Vat = rozl.Vat * -1;
                }


                item_add.SubItems[0].Text = rozl.NumerDok;
                item_add.SubItems[1].Text = rozl.NumerPrzewozowy;
                item_add.SubItems[2].Text = rozl.Doksp_id.ToString();
                item_add.SubItems[3].Text = rozl.FaktDostawcy;

                item_add.SubItems[4].Text = rozl.Skrot;
                item_add.SubItems[5].Text = rozl.Nip;
                item_add.SubItems[6].Text = rozl.Konto_FK;

                item_add.SubItems[7].Text = rozl.WartoscPLN.ToString("### ### ##0.00");
                item_add.SubItems[8].Text = rozl.DataWystawienia.ToShortDateString();
                item_add.SubItems[9].Text = rozl.TerminPlatnosci.ToShortDateString();
                item_add.SubItems[10].Text = rozl.Netto.ToString("### ### ##0.00");
                item_add.SubItems[11].Text = rozl.Vat.ToString("### ### ##0.00");
                item_add.SubItems[15].Text = dataSplaty;
                item_add.SubItems[12].Text = zwloka.ToString();
                item_add.SubItems[19].Text = rozl.Uwagi.Replace("\n", " ");
                item_add.SubItems[13].Text = rozl.Splacona_kwota.ToString("### ### ##0.00");

                item_add.SubItems[14].Text = doSplaty.ToString("### ### ##0.00");
                // Branch and payment-method names are read from dictionaries by key. An id missing
                // from them throws KeyNotFoundException.
                item_add.SubItems[18].Text = CLListaFilii.ZwrocSlownikIdSkrot()[rozl.Filia_id];
                item_add.SubItems[16].Text = SposobPlatnosci.ZwrocSposobyPlatnosciRozliczenia()[rozl.NrSposobuPlatnosci];
                item_add.SubItems[21].Text = rozl.NumerDokumentuPowiazanego;

                // Liabilities show the supplier invoice first and the internal number in column 3,
                // matching the swapped sort fields in UstawPoleSort.
                if (tcRozliczenia.SelectedTab == pageZobowiazania)
                {
                    item_add.SubItems[0].Text = rozl.FaktDostawcy;
                    item_add.SubItems[3].Text = rozl.NumerDok;
                }

                // The placeholder child makes the row expandable. The payment loop below clears it
                // and adds the real payments.
                if (rozl.ListaSplat != null)
                {
                    item_add.Items.Add("");
                }
            }
            clvRozliczenia.EndUpdate();

           
            // Restores checkboxes from the remembered dictionaries by row id, including rows
            // loaded on other pages.
            CLRozliczenia rozlz = null;
            if (tcRozliczenia.SelectedTab == pagePolCard)
            {
                foreach (ContainerListViewItem item in clvRozliczenia.Items)
                {
                    if (ZaznaczonePolCard.TryGetValue(item.Id, out rozlz))
                    {
                        item.CheckBoxState = CheckState.Checked;
                    }
                }
            }
            if (tcRozliczenia.SelectedTab == pagePobranie)
            {
                foreach (ContainerListViewItem item in clvRozliczenia.Items)
                {
                    if (ZaznaczonePobranie.TryGetValue(item.Id, out rozlz))
                    {
                        item.CheckBoxState = CheckState.Checked;
                    }
                }
            }

            if (lista_id.Count > 0)
            {
                // One request returns the payments for all collected ids, grouped by settlement
                // id.
                Dictionary<int, List<CLSplata>> splaty = CLSplata.ZwrocSlownikSplat(lista_id);

                clvRozliczenia.BeginUpdate();
                foreach (ContainerListViewItem item_rozl in clvRozliczenia.Items)
                {
                    CLRozliczenia rozl = (CLRozliczenia)item_rozl.Tag;

                    if (splaty.ContainsKey(item_rozl.Id))
                    {
                        ContainerListViewItem item_add_spl = null;
                        item_rozl.Items.Clear();
                        foreach (CLSplata spl in splaty[item_rozl.Id])
                        {
                            item_add_spl = item_rozl.Items.Add("");
                            // Column 20 of the parent shows the user of the last payment in that
                            // settlement's list. It is written on every pass with the same value.
                            item_rozl.SubItems[20].Text = Uzytkownicy.ZwrocUzytkownikow()[splaty[item_rozl.Id][splaty[item_rozl.Id].Count - 1].Uzyt_id];
                            item_add_spl.BackColor = Color.Beige;
                            item_add_spl.Tag = spl;
                            item_add_spl.Id = spl.Splata_id;
                            item_add_spl.SubItems[13].Text = spl.Wartosc.ToString("### ### ##0.00");
                            item_add_spl.SubItems[15].Text = spl.DataSplaty.ToShortDateString();
                            item_add_spl.SubItems[17].Text = spl.Import.ToString();
                            if (spl.NrSposobuPlatnosci > 0)
                            {
                                item_add_spl.SubItems[16].Text = SposobPlatnosci.ZwrocSposobyPlatnosciRozliczenia()[spl.NrSposobuPlatnosci];
                            }
                            if (spl.Uzyt_id != 0)
                            {
                                item_add_spl.SubItems[20].Text = Uzytkownicy.ZwrocUzytkownikow()[spl.Uzyt_id];
                            }

                            // Payments with status 'S' stay visible, greyed out and labelled as
                            // deleted.
                            if (spl.Status == 'S')
                            {
                                item_add_spl.SubItems[19].Text = "Skasowana";
                                item_add_spl.BackColor = Color.DarkGray;
                            }

                        }
                    }
                }
                clvRozliczenia.EndUpdate();
            }

            // After a full load, the first or last row is selected, and permissions are refreshed
            // for that selection.
            if (clvRozliczenia.Items.Count != 0)
            {
                switch (strona)
                {
                    case Strona.Pierwsza:
                        clvRozliczenia.FirstVisibleItem.ZaznaczItem();
                        break;
                    case Strona.Ostatnia:
                        clvRozliczenia.LastVisibleItem.ZaznaczItem();
                        break;
                }
                UstawUprawnienia();
            }

            // When paging, the previously selected row is selected again if it was not trimmed
            // away.
            if (strona == Strona.Kolejna || strona == Strona.Poprzednia)
            {
                if (item_selected != null)
                {
                    if (clvRozliczenia.Items.Contains(item_selected))
                    {
                        item_selected.ZaznaczItem();
                    }
                }
            }
            clvRozliczenia.Focus();
        }

        #region Pobranie
        /// <summary>
        /// Syncs the remembered checks with the rows now shown. Checked rows are added once and
        /// unchecked rows are removed. Remembered rows that are not on the list keep their state.
        /// </summary>
        private void ZapamietajZaznaczonePobranie()
        {
            foreach (ContainerListViewItem item in clvRozliczenia.Items)
            {
                if (item.CheckBoxState == CheckState.Checked)
                {
                    if (!ZaznaczonePobranie.ContainsKey(item.Id))
                    {
                        ZaznaczonePobranie.Add(item.Id, item.Tag as CLRozliczenia);
                    }
                }
                else
                {
                    ZaznaczonePobranie.Remove(item.Id);
                }
            }
        }
        #endregion Pobranie

        #region Karty Platnicze
        /// <summary>
        /// Same bookkeeping as ZapamietajZaznaczonePobranie, for the card tab.
        /// </summary>
        private void ZapamietajZaznaczonePolcard()
        {
            foreach (ContainerListViewItem item in clvRozliczenia.Items)
            {
                if (item.CheckBoxState == CheckState.Checked)
                {
                    if (!ZaznaczonePolCard.ContainsKey(item.Id))
                    {
                        ZaznaczonePolCard.Add(item.Id, item.Tag as CLRozliczenia);
                    }
                }
                else
                {
                    ZaznaczonePolCard.Remove(item.Id);
                }
            }
        }
        #endregion Karty Platnicze

        /// <summary>
        /// Loads every matching row from the start, up to 1,000,000, ignoring both the typed filter
        /// and the date range. PrzeniesWszystkie uses it to move all items, not just those on
        /// screen.
        /// </summary>
        private string[] zaladujWszystkieWierzytelnosci()
        {
            bool plikiCzesciowe = cbSplaconeCzesciowe.Checked;
            int sposPlat = 0;
            if (cbPosrednik.Visible)
            {
                if (cbPosrednik.SelectedIndex > -1)
                {
                    sposPlat = (int)cbPosrednik.SelectedValue;
                }
                else
                {
                    sposPlat = -1;
                }
            }

            return CLRozliczenia.WczytajWierzytelnosci(0, poleSort, "", true, CLRozliczenia.KodRodzaju(rodzajRozl), 1000000, KontrId, Splacone, chbPrzeterminowane.Checked, ListaFilia_id.ToArray(), plikiCzesciowe, sposPlat, false, "", "", "");
        }

        /// <summary>
        /// Converts the paging direction into the query flags. Backward reads (Ostatnia,
        /// Poprzednia) send false, and only Ostatnia sets the last-page flag. The poleSort, filtr,
        /// dataOd and dataDo parameters hide the fields of the same name, so only the passed values
        /// reach the query.
        /// </summary>
        private string[] zaladujDane(int dok_id, string poleSort, string wart_sort, Strona strona, CLRozliczenia.RodzajRozliczenia rodzaj, int ile, int _kontr_id, char _splacona, bool splacone_czesciowe, int sposob_plat, string filtr, string dataOd, string dataDo)
        {
            bool lPrawy = true;
            if (strona == Strona.Ostatnia || strona == Strona.Poprzednia)
            {
                lPrawy = false;
            }

            return CLRozliczenia.WczytajWierzytelnosci(dok_id, poleSort, wart_sort, lPrawy, CLRozliczenia.KodRodzaju(rodzaj), ile, _kontr_id, _splacona, chbPrzeterminowane.Checked, ListaFilia_id.ToArray(), splacone_czesciowe, sposob_plat, strona == Strona.Ostatnia, filtr, dataOd, dataDo);
        }

        /// <summary>
        /// An expanded settlement is tinted like its payment rows.
        /// </summary>
        private void clvRozliczenia_ItemExpanded(object sender, ContainerListViewEventArgs e)
        {
            e.Item.BackColor = Color.Beige;
        }

        private void clvRozliczenia_ItemCollapsed(object sender, ContainerListViewEventArgs e)
        {
            // new Color() is Color.Empty, which returns the parent and its children to the list's
            // default colours.
            e.Item.BackColor = new Color();

            foreach (ContainerListViewItem item in e.Item.Items)
            {
                item.BackColor = new Color();
            }
        }

        /// <summary>
        /// Collapses every row before one expands, so at most one settlement shows its payments.
        /// </summary>
        private void clvRozliczenia_ItemExpanding(object sender, ContainerListViewCancelEventArgs e)
        {
            foreach (ContainerListViewItem item in clvRozliczenia.Items)
            {
                item.Collapse();
            }
        }

        private void clvRozliczenia_ColumnClick(object sender, ContainerListViewEventArgs e)
        {
            // In unpaged checkbox mode the list sorts locally, so column clicks do not start a
            // server reload.
            if (!clvRozliczenia.Stronicowanie)
                return;

            ZmianaSortu(e.ColumnHeader.Index);
            edFiltr.Text = "";
            filtr = "";
        }

        /// <summary>
        /// A tab change rebuilds columns and reloads through Odswiez.
        /// </summary>
        private void tcRozliczenia_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Odswiez();
        }

        /// <summary>
        /// Full reset for the selected tab: rebuild columns, clear remembered checks, restore
        /// default menu and panel visibility, then choose rodzajRozl and the tab's contractor
        /// before reloading the first page.
        /// </summary>
        private void Odswiez()
        {
            StworzTabele();

            chbPrzeterminowane.Visible = true;

            ZaznaczonePobranie.Clear();
            ZaznaczonePolCard.Clear();
            clvRozliczenia.ItemContextMenu = cmPosrednik;
            cmiNumerPrzewozowy.Visible = false;
            cmiPozycje.Visible = prawoPodgladuPozycji;
            

            // Default payment-method source. Only the intermediary tab replaces it below.
            cbPosrednik.DataSource = new BindingSource(SposobPlatnosci.ZwrocSposobyPlatnosciRozliczenia(), null);
            cbPosrednik.DisplayMember = "Value";
            cbPosrednik.ValueMember = "Key";

            lbNadplata.Visible = true;
            edNadplata.Visible = true;
            lbVat.Visible = true;
            lbNetto.Visible = true;
            edVat.Visible = true;
            edNetto.Visible = true;

            if (tcRozliczenia.SelectedTab == pageWierzytelnosci)
            {
                rodzajRozl = CLRozliczenia.RodzajRozliczenia.Wierzytelnosci;
                // One set of controls (the split container with both lists) is moved to whichever
                // tab is active.
                splCWierzytelnosci.Parent = pageWierzytelnosci;
                KontrId = KontrWierz_id;
                KontrSkrot = KontrWierz_skrot;
            }

            if (tcRozliczenia.SelectedTab == pageZobowiazania)
            {
                rodzajRozl = CLRozliczenia.RodzajRozliczenia.Zobowiazania;
                splCWierzytelnosci.Parent = pageZobowiazania;
                KontrId = KontrZob_id;
                KontrSkrot = KontrZob_skrot;
                lbNadplata.Visible = false;
                edNadplata.Visible = false;
            }
            if (tcRozliczenia.SelectedTab == pagePolCard)
            {
                clvRozliczenia.Columns[3].Visible = false;
                rodzajRozl = CLRozliczenia.RodzajRozliczenia.KartyPlatnicze;
                splCWierzytelnosci.Parent = pagePolCard;
                KontrId = KontrPC_id;
                KontrSkrot = KontrPC_skrot;
                chbPrzeterminowane.Visible = false;
            }
            if (tcRozliczenia.SelectedTab == pagePobranie)
            {
                // Without intermediaries the combo is emptied. It then has no selection, so
                // queries send sposPlat -1.
                if (SposobPlatnosci.ZwrocSlownikPosrednik().Count > 0)
                {
                    cbPosrednik.DataSource = new BindingSource(SposobPlatnosci.ZwrocSlownikPosrednik(), null);
                    cbPosrednik.DisplayMember = "Value";
                    cbPosrednik.ValueMember = "Key";
                }
                else
                {
                    cbPosrednik.DataSource = null;
                    cbPosrednik.Items.Clear();
                }
                
                rodzajRozl = CLRozliczenia.RodzajRozliczenia.PlatnikPosredni;
                splCWierzytelnosci.Parent = pagePobranie;
                KontrId = KontrPob_id;
                KontrSkrot = KontrPob_skrot;
                chbPrzeterminowane.Visible = false;
                clvRozliczenia.ItemContextMenu = cmPosrednik;
                cmiNumerPrzewozowy.Visible = true;
            }
            if (tcRozliczenia.SelectedTab == pageKaucje)
            {
                clvRozliczenia.Columns[3].Visible = false;
                rodzajRozl = CLRozliczenia.RodzajRozliczenia.Kaucje;
                splCWierzytelnosci.Parent = pageKaucje;
                KontrId = KontrKaucja_id;
                KontrSkrot = KontrKaucja_skrot;
            }

            // Must follow the tab branches. UstawKontrahenta stores KontrId under the slot of the
            // rodzajRozl set just above.
            UstawKontrahenta();
            if (KontrId == 0)
            {
                btKontrahent.Checked = false;
            }
            else
            {
                btKontrahent.Checked = true;
            }
            WczytajStrone(Strona.Pierwsza);
        }

        /// <summary>
        /// Stores the current contractor for the active tab.
        /// </summary>
        private void UstawKontrahenta()
        {
            // Writes into the slot of the current rodzajRozl. Calling it before rodzajRozl is
            // updated for a new tab would store the contractor under the previous tab.
            if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Wierzytelnosci)
            {
                KontrWierz_id = KontrId;
                KontrWierz_skrot = this.KontrSkrot;
            }
            if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania)
            {
                KontrZob_id = KontrId;
                KontrZob_skrot = KontrSkrot;
            }
            if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.KartyPlatnicze)
            {
                KontrPC_id = KontrId;
                KontrPC_skrot = KontrSkrot;
            }
            if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.PlatnikPosredni)
            {
                KontrPob_id = KontrId;
                KontrPob_skrot = KontrSkrot;
            }
            if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Kaucje)
            {
                KontrKaucja_id = KontrId;
                KontrKaucja_skrot = KontrSkrot;
            }
            // The title is reset to the module name before the contractor context is applied.
            Text = Teksty.ZwrocTekst(530);
            UstawKontekstKontrahenta(KontrId, KontrSkrot);
        }

        /// <summary>
        /// Both radio buttons use this handler, so one switch fires it twice: once for the button
        /// being unchecked and once for the one being checked. Only the checked sender changes
        /// state and reloads.
        /// </summary>
        private void rBSplacone_CheckedChanged(object sender, EventArgs e)
        {
            // Switching back to unpaid while sorted by payment date moves the sort to column 0,
            // since unpaid rows have no payment date.
            if (rbNieSplacone.Checked == true && poleSort == "data_splaty")
            {
                ZmianaSortu(0);
            }

            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
            {
                if (radio.Name == "rbNieSplacone")
                {
                    cbSplaconeCzesciowe.Visible = false;
                    Splacone = 'N';
                    if (KontrId != 0)
                    {
                        if (rodzajRozl != CLRozliczenia.RodzajRozliczenia.Kaucje)
                        {
                            splCWierzytelnosci.Panel2Collapsed = false;
                        }
                    }
                    // The payment-date column cannot be sorted in the unpaid view; the history
                    // view sorts it as a date.
                    clvRozliczenia.Columns[15].SortDataType = SortDataType.None;
                }
                else
                {
                    cbSplaconeCzesciowe.Visible = true;
                    Splacone = 'T';
                    splCWierzytelnosci.Panel2Collapsed = true;
                    clvRozliczenia.Columns[15].SortDataType = SortDataType.DateTime;
                }
                // Only the remembered card checks are cleared here; the intermediary-payer checks
                // are not.
                ZaznaczonePolCard.Clear();
                WczytajStrone(Strona.Pierwsza);
            }
        }

        /// <summary>
        /// Asks for a date range, starting from the previous range if there was one. The range runs
        /// from 00:00:00 on the first day to 23:59:59 on the last; for example 5th to 7th includes
        /// all of the 7th. The dates are passed to the query as DateTime.ToString text.
        /// </summary>
        private void btData_Click(object sender, EventArgs e)
        {
            FmZakresDat zakresDat = new FmZakresDat();
            if (dataOd != DateTime.MinValue && dataDo != DateTime.MinValue)
            {
                zakresDat = new FmZakresDat(dataOd, dataDo);
            }
            if (zakresDat.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            dataOd = zakresDat.ZwrocDateOd();
            dataDo = zakresDat.ZwrocDateDo();

            dataOd = new DateTime(dataOd.Year, dataOd.Month, dataOd.Day);
            dataDo = new DateTime(dataDo.Year, dataDo.Month, dataDo.Day, 23, 59, 59);

            this.btCzyscFiltr.Enabled = true;

            ZaladujListeKlawisz(filtr, dataOd.ToString(), dataDo.ToString());
        }

        /// <summary>
        /// Drops the date range and reloads without any filter, then disables the button until a
        /// new range is picked.
        /// </summary>
        private void btCzyscFiltr_Click(object sender, EventArgs e)
        {
            dataOd = DateTime.MinValue;
            dataDo = DateTime.MinValue;
            ZaladujListeKlawisz("", "", "");
            this.btCzyscFiltr.Enabled = false;
            filtr = "";
        }

        /// <summary>
        /// F3 opens the contractor picker. Escape works in three steps: it first clears the typed
        /// filter, then drops the contractor and reloads, and closes the form only when neither is
        /// set.
        /// </summary>
        private void FmRozliczenia_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                btKontrahent_Click(null, null);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Escape)
            {
                if (edFiltr.Text.Length != 0)
                {
                    edFiltr.Text = "";
                    filtr = "";
                    return;
                }
                else
                {
                    if (this.KontrId != 0)
                    {
                        KontrId = 0;
                        this.KontrSkrot = "";
                        btKontrahent.Checked = false;
                        UstawKontrahenta();
                        WczytajStrone(Strona.Pierwsza);
                        return;
                    }
                    else
                    { this.Close(); }
                }
            }
        }

        #region Zarządzanie spłatami



        /// <summary>
        /// Pays the selected settlement row in full, or on the card tab every checked row. Payment
        /// children (level 2) and an empty selection are ignored.
        /// </summary>
        private void btSplata_Click(object sender, EventArgs e)
        {
            if (clvRozliczenia.SelectedItems.Count == 0)
            {
                return;
            }

            if (clvRozliczenia.SelectedItems[0].Level != 1)
            {
                return;
            }

            CLRozliczenia wierzytelnosc = (CLRozliczenia)clvRozliczenia.SelectedItems[0].Tag;
            CLKontrahent kontrahent = CLKontrahent.ZaladujKontrahenta(wierzytelnosc.Kontr_id);


            // With checked rows, every checked value is tested against the contractor's payment
            // block. The largest WartoscPLN chooses the payment method the dialog starts with; for
            // example, selected 100 with checked 50 and 300 starts from the method of the 300
            // item.
            if (clvRozliczenia.CheckedItems.Count > 0)  //jest lista
            {
                for (int i = 0; i < clvRozliczenia.CheckedItems.Count; i++)
                {
                    CLRozliczenia wierzytelnosc_lista = (CLRozliczenia)clvRozliczenia.CheckedItems[i].Tag;
                    if (SprawdzBlokadePlatnosciKontrahenta(kontrahent, wierzytelnosc_lista.WartoscPLN))
                    {
                        return;
                    }
                    
                    //wybieranie dokumentu z ktorego sie bedzie czytało metode platnosci
                    if (wierzytelnosc.WartoscPLN < wierzytelnosc_lista.WartoscPLN)
                    {
                        wierzytelnosc = wierzytelnosc_lista;
                    }                    
                }
            }
            else     // tylko pojedyncza wierzytelnosc
            {
                if (SprawdzBlokadePlatnosciKontrahenta(kontrahent, wierzytelnosc.WartoscPLN))
                {
                    return;
                }
            }


            // Card settlements are only marked as paid. They pass through no cash check, no
            // overpayment and no cash documents.
            bool pCard = (rodzajRozl == CLRozliczenia.RodzajRozliczenia.KartyPlatnicze);

            FmFormaSplaty formaSplaty = new FmFormaSplaty(pCard, jest_dk, wierzytelnosc.NrSposobuPlatnosci, wierzytelnosc.WartoscPLN);
            if (formaSplaty.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            rodzaSpl = formaSplaty.ZwrocRodzajSplaty();
            int nrSposobuPlatnosci = formaSplaty.ZwrocNrSposobuPlatnosci();
            bool aktKasy = formaSplaty.ZwrocAktualizacjaKasy();


            if (pCard)
            {
                // The card path needs an extra yes/no confirmation.
                if (Teksty.Pytanie(805) != DialogResult.Yes)
                {
                    return;
                }
                if (clvRozliczenia.CheckedItems.Count > 0)  //jest lista
                {
                    foreach (ContainerListViewItem item in clvRozliczenia.Items)
                    {
                        if (item.CheckBoxState == CheckState.Checked)
                        {
                            UstawSplaconyPolcardPobranie((CLRozliczenia)item.Tag, formaSplaty.ZwrocDateSplaty(), nrSposobuPlatnosci);
                        }
                    }
                }
                else
                {
                    UstawSplaconyPolcardPobranie((CLRozliczenia)clvRozliczenia.SelectedItems[0].Tag, formaSplaty.ZwrocDateSplaty(), nrSposobuPlatnosci);
                }
            }
            else
            {
                // Outside the card tab only the selected row is settled. Checked rows affect only
                // the block check and the starting payment method above.
                CLRozliczenia rozl = (CLRozliczenia)clvRozliczenia.SelectedItems[0].Tag;
                
                //kontrola czy kasa na koncie można wystawić dokument. Jeli nie w tym przypadku to moze sie wykonac płatność, ale nie wystawi dok kasowego
                if (aktKasy)
                {
                    // A Wszystkie repayment issues cash documents, so the chosen payment method
                    // must allow a cash document first.
                    if (rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie)
                    {
                        CLKasaKomunikat kk = CLKasa.SprawdzCzyMoznaWystawicDokGotowkowy(nrSposobuPlatnosci);
                        if (!kk.Status)
                        {
                            CLKomunikaty komunikaty = new CLKomunikaty();
                            komunikaty.Blad(String.Format(komunikaty.ZwrocTekst(1411), kk.Komunikat));
                            return;
                        }
                    }

                    // Cash goes out when a receivable has a negative balance or a liability a
                    // positive one. The absolute amount is checked against the cash desk; for
                    // example, a liability with 200 outstanding checks 200, and a receivable at
                    // -50 checks 50.
                    decimal dowyplaty = rozl.Wartosc - rozl.Splacona_kwota;
                    if ((rodzajRozl != CLRozliczenia.RodzajRozliczenia.Zobowiazania && dowyplaty < 0)
                        || (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania && dowyplaty > 0))
                    {
                        dowyplaty = dowyplaty > 0 ? dowyplaty : -1*dowyplaty;
                        if (!SprawdzCzyMoznaWyplacicZKasy(dowyplaty))
                        {
                            return;
                        }
                    }
                }

                int kontrID = KontrId;
                // With no contractor chosen (card tab or all contractors), the settlement's own
                // contractor is used for the documents and the transfer file.
                if (kontrID == 0) kontrID = rozl.Kontr_id;

                // Pays the whole remaining amount, with no overpayment part.
                if (SplacWierzytelnosc(rozl, rozl.Wartosc - rozl.Splacona_kwota, 0, formaSplaty.ZwrocDateSplaty(), nrSposobuPlatnosci))
                {
                    if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania && rbNieSplacone.Checked)
                    {
                        if (rodzaSpl == CLRozliczenia.RodzajSplaty.Przelew)
                        {
                            if (CLOgolne.AutomatyczneGenerowanieEliksir)
                            {
                                // An unpaid liability paid by transfer can produce an Elixir file
                                // with just this invoice when automatic generation is on.
                                PlatnoscElixir platnoscElixir = new PlatnoscElixir(kontrID, DateTime.Now);
                                platnoscElixir.DodajFaktureDoPrzelewu(new DaneFakturyDoPrzelewu() { NrFaktury = rozl.FaktDostawcy, WartoscPlatnosci = rozl.Wartosc - rozl.Splacona_kwota });
                                platnoscElixir.ZapiszPlikElixir();
                            }
                        }
                    }
                }

                // SplacWierzytelnosc queues cash entries only for Wszystkie. For Gotówka this call
                // issues only entries already waiting in the dictionaries.
                if (rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie || rodzaSpl == CLRozliczenia.RodzajSplaty.Gotówka)
                {
                    WystwaDokKasowy(kontrID);
                }

            }

            // Reloads so the paid row moves out of the unpaid view.
            WczytajStrone(Strona.Pierwsza);
        }

        /// <summary>
        /// Returns true (after showing a message) when the global card/cash block is on, the amount
        /// is above its threshold, the contractor's block flag is "T" and its default payment
        /// method is 2 or 3. For example, with a threshold of 15000, an item of 20000 is refused
        /// for such a contractor.
        /// </summary>
        private bool SprawdzBlokadePlatnosciKontrahenta(CLKontrahent kontrahent, decimal wartosc)
        {
            //sprawdzanie blokady platnosci dla kontrahenta
            if (CLOgolne.BlokadaSplatyKartaGotowka && CLOgolne.BlokadaSplatyKwota < wartosc)
            {
                if (kontrahent.BlokadaSposobuPlatnosci == "T" && (kontrahent.Nr_sposobu_platnosci == 2 || kontrahent.Nr_sposobu_platnosci == 3))
                {
                    MessageBox.Show(String.Format("Brak możliwości spłaty rozliczenia. Wybrany kontrahent ma dostępne tylko sposoby płatności, które są zablokowane dla kwot powyżej {0} zł.",CLOgolne.BlokadaSplatyKwota), "Blokada", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asks CLKasa whether paying out this amount would take the current branch's cash below
        /// zero. On refusal it shows the returned message and returns false.
        /// </summary>
        public bool SprawdzCzyMoznaWyplacicZKasy(decimal doWyplaty)
        {
            CLKasaKomunikat status = CLKasa.SprawdzCzyKwNieSpowodujeStanuUjemnegoKasy(CLOgolne.AktualnieWybranaFilia, doWyplaty);
            if (!status.Status)
            {
                CLKomunikaty k = new CLKomunikaty();
                k.Blad(status.Komunikat);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Type-ahead filter: printable keys except the apostrophe and the backslash go into
        /// edFiltr and filtr, and Backspace (8) removes the last character. The edFiltr change then
        /// starts the debounce timer that reloads.
        /// </summary>
        private void clvRozliczenia_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!edFiltr.Enabled) return;
            if (e.KeyChar == '\\') return;
            
            if (e.KeyChar >= 32 && e.KeyChar != '\'')
            {
                edFiltr.Text += e.KeyChar.ToString();
                filtr += e.KeyChar.ToString();
            }
            if (e.KeyChar == 8 && edFiltr.Text != "")
            {
                edFiltr.Text = edFiltr.Text.Substring(0, edFiltr.Text.Length - 1);
                filtr = edFiltr.Text;
            }            
        }
        private void edFiltrKeyUp(object sender, KeyEventArgs e)
        { 
        }


        /// <summary>
        /// Reloads the first two pages with a filter and an optional date range. The filter is
        /// upper-cased when sorting by contractor short name.
        /// </summary>
        private void ZaladujListeKlawisz(string filtr, string dataOd, string dataDo)
        {
            if (poleSort == "kontr_skrot")
            {
                filtr = filtr.ToUpper();
            }
            bool plikiCzesciowe = cbSplaconeCzesciowe.Checked;
            int sposPlat = 0;
            if (cbPosrednik.Visible)
            {
                if (cbPosrednik.SelectedIndex > -1)
                {
                    sposPlat = (int)cbPosrednik.SelectedValue;
                }
                else
                {
                    sposPlat = -1;
                }
            }

            string[] lista = zaladujDane(0, poleSort, "", Strona.Pierwsza, rodzajRozl,
                                             clvRozliczenia.RozmiarStrony * 2, KontrId, Splacone,
                                             plikiCzesciowe, sposPlat, filtr, dataOd, dataDo);

                WypelnijTabeleRozliczen(ZwrocSlownikRozliczen(lista), Strona.Pierwsza,
                                        clvRozliczenia.RozmiarStrony * 2);

                // Resets the filter box's text colour once results are in.
                edFiltr.ForeColor = System.Drawing.SystemColors.WindowText;
        }
        

        private void clvRozliczenia_KeyDown(object sender, KeyEventArgs e)
        {
            // Insert moves the selection to the next visible row.
            if (e.KeyCode == Keys.Insert)
            {
                if (clvRozliczenia.Items.Count == 0)
                {
                    return;
                }
                if (clvRozliczenia.SelectedItems[0].NextVisibleItem != null)
                {
                    clvRozliczenia.SetItemSelected(clvRozliczenia.SelectedItems[0].NextVisibleItem, true, true, true);
                }
            }
        }

        private void chbPrzeterminowane_CheckedChanged(object sender, EventArgs e)
        {
            WczytajStrone(Strona.Pierwsza);
        }

        /// <summary>
        /// Moves rows from the upper list to the repayment list using three filters: only checked
        /// rows, only rows due before today, or only rows more than ildni days overdue. An ildni of
        /// 0 turns off the day filter.
        /// </summary>
        private void PrzeniesNaListe(bool tylko_zaznaczone, bool przeterminowane, int ildni)
        {
            decimal wartWierz = 0, zaleglosc = 0;
            decimal.TryParse(edWartoscWierzytelnosci.Text, out wartWierz);
            decimal.TryParse(edZaleglosc.Text, out zaleglosc);

            foreach (ContainerListViewItem item in clvRozliczenia.Items)
            {
                if (item.CheckBoxState != CheckState.Checked && tylko_zaznaczone)
                {
                    continue;
                }

                // A due date of today or later is not overdue.
                if (((CLRozliczenia)item.Tag).TerminPlatnosci >= DateTime.Now.Date && przeterminowane)
                {
                    continue;
                }

                // Strict comparison: with ildni 5, a row due 6 days ago (-6 < -5) moves, but one
                // due exactly 5 days ago does not.
                if ((int)((CLRozliczenia)item.Tag).TerminPlatnosci.Date.Subtract(DateTime.Now.Date).TotalDays < -ildni || ildni == 0)
                {
                    if (((CLRozliczenia)item.Tag).Rodzaj_Dok == "{")
                    {
                        jest_dk = true;
                    }

                    CLRozliczenia wierz = (CLRozliczenia)item.Tag;

                    // Rows already in the repayment list are skipped, so repeated moves do not
                    // duplicate them.
                    if (!SprawdzCzyJestNaLiscie(wierz.Wierz_id))
                    {
                        WypelnijListeSplaty(wierz);

                        listaDoSplaty.Add(wierz.Wierz_id, item);
                    }
                }
            }
            PodsumujRozliczenia();
            UstawUprawnienia();

            // Removal happens after the loop so the list being iterated is not changed during the
            // loop.
            foreach (ContainerListViewItem item in listaDoSplaty.Values)
            {
                clvRozliczenia.Items.Remove(item);
            }

            // Keeps the repayment list in due-date order after additions.
            clvRozliczeniaSplata.Sort(2, false, true);
        }

        /// <summary>
        /// Moves every unpaid row matching the current tab and contractor from the server, not just
        /// those on screen. It records compensation and empties the upper list. These rows are not
        /// added to listaDoSplaty.
        /// </summary>
        private void PrzeniesWszystkie()
        {
            bool kompensataDod = false;
            bool kompensataUjmn = false;

            string[] lista = zaladujWszystkieWierzytelnosci();

            Dictionary<int, CLRozliczenia> slownik_rozliczen = ZwrocSlownikRozliczen(lista);

            foreach (KeyValuePair<int, CLRozliczenia> item in slownik_rozliczen)
            {
                CLRozliczenia wierz = item.Value;

                if (wierz.Rodzaj_Dok == "{")
                {
                    jest_dk = true;
                }

                if (wierz.Wartosc > 0)
                {
                    kompensataDod = true;
                }

                if (wierz.Wartosc < 0)
                {
                    kompensataUjmn = true;
                }

                // After the loop it ends up true only if both positive and negative values
                // appeared.
                kompensata = (kompensataDod & kompensataUjmn);                  

                if (!SprawdzCzyJestNaLiscie(wierz.Wierz_id))
                {
                    WypelnijListeSplaty(wierz);
                }
            }
            PodsumujRozliczenia();
            UstawUprawnienia();
            clvRozliczenia.Items.Clear();

            clvRozliczeniaSplata.Sort(2, false, true);
        }

        /// <summary>
        /// Adds one settlement to the repayment list in the column order set up in StworzTabele.
        /// </summary>
        private void WypelnijListeSplaty(CLRozliczenia wierz)
        {
            ContainerListViewItem item = clvRozliczeniaSplata.Items.Add(wierz.NumerDok);
            item.Tag = wierz;
            item.SubItems[1].Text = wierz.FaktDostawcy;
            item.SubItems[2].Text = wierz.TerminPlatnosci.ToShortDateString();
            item.SubItems[3].Text = wierz.Netto.ToString("### ### ##0.00");
            item.SubItems[4].Text = wierz.Vat.ToString("### ### ##0.00");
            item.SubItems[5].Text = wierz.Wartosc.ToString("### ### ##0.00");
            item.SubItems[6].Text = wierz.Splacona_kwota.ToString("### ### ##0.00");
            decimal doSpl = wierz.Wartosc - wierz.Splacona_kwota;
            item.SubItems[7].Text = doSpl.ToString("### ### ##0.00");
        }

        //Podsumowanie wszystkich wierzytełności, oraz nadpłaty.
        private void PodsumujRozliczenia()
        {
            // Sums the repayment list. For example, items of 100 and 100 with 30 already paid on
            // one give a value of 200 and arrears of 170. With an overpayment of 20, the amount to
            // pay is 150. Net and VAT include the sign flip applied to kind "Z" rows.
            decimal wart = 0, zaleg = 0, doSpl = 0, vat = 0, netto = 0;
            foreach (ContainerListViewItem item in clvRozliczeniaSplata.Items)
            {
                CLRozliczenia wierz = item.Tag as CLRozliczenia;
                doSpl = (wierz.Wartosc - wierz.Splacona_kwota);
                wart += wierz.Wartosc;
                zaleg += doSpl;

                vat += wierz.Vat;
                netto += wierz.Netto;
            }

            edWartoscWierzytelnosci.Text = wart.ToString("### ### ### ##0.00");
            edZaleglosc.Text = zaleg.ToString("### ### ### ##0.00");
            // The overpayment field still holds its value on the liabilities tab, where it is
            // hidden.
            edDoSplaty.Text = (zaleg - decimal.Parse(edNadplata.Text.Replace(" ", ""))).ToString("### ### ### ##0.00");
            edVat.Text = vat.ToString("### ### ### ##0.00");
            edNetto.Text = netto.ToString("### ### ### ##0.00");
        }

        private void btZaznaczone_Click(object sender, EventArgs e)
        {
            // Moves only checked rows, whatever their due date.
            PrzeniesNaListe(true, false, 0);
        }

        private void btPrzeterminowane_Click(object sender, EventArgs e)
        {
            // Moves every row due before today, checked or not.
            PrzeniesNaListe(false, true, 0);
        }

        private void btWszystkie_Click(object sender, EventArgs e)
        {
            PrzeniesWszystkie();
        }

        /// <summary>
        /// Emptying the repayment list and reloading brings the moved rows back to the upper list.
        /// </summary>
        private void btWyczysc_Click(object sender, EventArgs e)
        {
            listaDoSplaty.Clear();
            clvRozliczeniaSplata.Items.Clear();
            WczytajStrone(Strona.Pierwsza);
        }

        /// <summary>
        /// Acts on Return only. Text that is not an integer is ignored. A value of 0 moves every
        /// row, because 0 turns off the overdue filter. The box is cleared and the drop-down closed
        /// either way.
        /// </summary>
        private void tsedZwlokaIle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            int wartosc = 0;
            if (int.TryParse(tsedZwlokaIle.Text, out wartosc))
            {
                PrzeniesNaListe(false, false, wartosc);
            }
            tsedZwlokaIle.Clear();
            tsBtPrzeniesNaListe.HideDropDown();
        }

        /// <summary>
        /// Zapisuje splate dla wierzytelnosci, w przypdaku Kas, wystawia również KP/KW, w przypadku kart platniaczych CK/DK
        /// </summary>
        /// <param name="wierzytelnosc"></param>
        /// <param name="wartosc"></param>
        /// <param name="nadplata_wyk">Wykorzysywana kwota z nadpłaty.</param>        
        /// <returns></returns>
        private bool SplacWierzytelnosc(CLRozliczenia wierzytelnosc, decimal wartosc, decimal nadplata_wyk, DateTime dataSpl, int nrSposobuPlatnosci)
        {
            // A payment is complete when it covers the remaining balance in absolute terms. For
            // example, value 500 with 200 paid leaves 300, so a payment of 300 is complete and 250
            // is partial.
            bool calkowita = false;
            if (Math.Abs(wartosc) >= Math.Abs((wierzytelnosc.Wartosc - wierzytelnosc.Splacona_kwota)))
            {
                calkowita = true;
            }

            CLSplata spl = new CLSplata(wartosc, 'N', dataSpl);

            if (spl.Wartosc != 0)  //Sprawdzam czy kwota szpłaty jest różna od 0, moze być tak (obrona płatnosci) że pierwszy dokument uzupełnia kwote całej wierzytelnosci
            {
                if (!spl.ZapiszSplate(wierzytelnosc.Wierz_id, wierzytelnosc.Kurs, calkowita, nrSposobuPlatnosci))
                {
                    Teksty.Blad(532);
                    return false;
                }
            }

            // Queues cash documents only for Wszystkie. Kind "{" queues its full document value:
            // KW when positive, KP when negative. Other kinds queue the paid amount minus the part
            // taken from the overpayment, as KP for kinds containing F, Z, G or # and as KW
            // otherwise; for example, 300 paid with 100 from the overpayment queues 200.
            if (rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie)
            {
                if (wierzytelnosc.Rodzaj_Dok == "{")  //traktuje kompensatę zgodną z wytycznymi sprzedawcy firmy, wyt: wszystkie dokumenty przy kompensacie przeksztalca w FS, co znaczy ze są płatne gotowką, ew przelewem
                {
                    if (wierzytelnosc.Wartosc > 0)
                    {
                        ListaDokKasKW.Add(wierzytelnosc, wierzytelnosc.Wartosc);
                    }
                    else
                    {
                        ListaDokKasKP.Add(wierzytelnosc, -wierzytelnosc.Wartosc);
                    }
                }
                else
                {
                    decimal wyk = Math.Abs(wartosc - nadplata_wyk);
                    if (wyk > 0)
                    {
                        if (wierzytelnosc.Rodzaj_Dok.IndexOfAny(new char[] { 'F', 'Z', 'G', '#' }) != -1)
                        {
                            ListaDokKasKP.Add(wierzytelnosc, wyk);
                        }
                        else
                        {
                            ListaDokKasKW.Add(wierzytelnosc, wyk);
                        }
                    }
                }
            }


            // The card lists are filled only for a cash repayment with CLOgolne.KasaPolcard set, the
            // only case in which WystwaDokKasowy issues and empties them.
            if (rodzaSpl != CLRozliczenia.RodzajSplaty.Wszystkie || !CLOgolne.KasaPolcard) return true;
            if (wierzytelnosc.Rodzaj_Dok == "{")  //traktuje kompensatę zgodną z wytycznymi sprzedawcy firmy, wyt: wszystkie dokumenty przy kompensacie przeksztalca w FS, co znaczy ze są płatne gotowką, ew przelewem
            {
                if (wierzytelnosc.Wartosc > 0)
                {
                    ListaDokPolcardKW.Add(wierzytelnosc, wierzytelnosc.Wartosc);
                }
                else
                {
                    ListaDokPolcardKP.Add(wierzytelnosc, -wierzytelnosc.Wartosc);
                }
            }
            else
            {
                // Same split as the cash lists, so with KasaPolcard on each amount is queued in
                // both a cash list and a card list.
                decimal wyk = Math.Abs(wartosc - nadplata_wyk);
                if (wyk > 0)
                {
                    if (wierzytelnosc.Rodzaj_Dok.IndexOfAny(new char[] { 'F', 'Z', 'G', '#' }) != -1)
                    {
                        ListaDokPolcardKP.Add(wierzytelnosc, wyk);
                    }
                    else
                    {
                        ListaDokPolcardKW.Add(wierzytelnosc, wyk);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Records a full payment of the document value for one card or intermediary item. On
        /// failure it shows an error but returns nothing, so the caller goes on with the next
        /// checked row.
        /// </summary>
        private void UstawSplaconyPolcardPobranie(CLRozliczenia wierzytelnosc, DateTime dataSpl, int nrSposobuPlatnosci)
        {
            CLSplata spl = new CLSplata(wierzytelnosc.Wartosc, 'N', dataSpl);

            if (!spl.ZapiszSplate(wierzytelnosc.Wierz_id, wierzytelnosc.Kurs, true, nrSposobuPlatnosci))
            {
                Teksty.Blad(532);
            }
        }

        /// <summary>
        /// Pays every row of the repayment list in full with one payment method and date. Cash
        /// documents are issued once at the end, and for transfers one Elixir file collects all
        /// liabilities.
        /// </summary>
        private void btSplataListy_Click(object sender, EventArgs e)
        {
            if (clvRozliczeniaSplata.Items.Count == 0)
            {
                return;
            }

            SprawdzKompensate();

            // Every row is checked against the contractor block of the first row's contractor. The
            // largest WartoscPLN chooses the starting payment method, as in btSplata_Click.
            CLRozliczenia wierzytelnosc = (CLRozliczenia)clvRozliczeniaSplata.Items[0].Tag;
            CLKontrahent kontrahent = CLKontrahent.ZaladujKontrahenta(wierzytelnosc.Kontr_id);

            for (int i = 0; i < clvRozliczeniaSplata.Items.Count; i++)
            {
                CLRozliczenia wierzytelnosc_lista = (CLRozliczenia)clvRozliczeniaSplata.Items[i].Tag;
                if (SprawdzBlokadePlatnosciKontrahenta(kontrahent, wierzytelnosc_lista.WartoscPLN))
                {
                    return;
                }

                //wybieranie dokumentu z ktorego sie bedzie czytało metode platnosci
                if (wierzytelnosc.WartoscPLN < wierzytelnosc_lista.WartoscPLN)
                {
                    wierzytelnosc = wierzytelnosc_lista;
                }

            }

            FmFormaSplaty formaSplaty = new FmFormaSplaty(false, jest_dk, wierzytelnosc.NrSposobuPlatnosci, wierzytelnosc.WartoscPLN);
            if (formaSplaty.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            rodzaSpl = formaSplaty.ZwrocRodzajSplaty();
            int nrSposobuPlatnosci = formaSplaty.ZwrocNrSposobuPlatnosci();
            bool aktKasy = formaSplaty.ZwrocAktualizacjaKasy();

            if (rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie)
            {
                CLKasaKomunikat kk = CLKasa.SprawdzCzyMoznaWystawicDokGotowkowy(nrSposobuPlatnosci);
                if (!kk.Status)
                {
                    CLKomunikaty komunikaty = new CLKomunikaty();
                    komunikaty.Blad(String.Format(komunikaty.ZwrocTekst(1411), kk.Komunikat));
                    return;
                }
            }


            // Net balance of the whole list; for example, 300 and -100 give 200. For liabilities,
            // a positive balance is a payout, and it is checked against the cash desk.
            decimal saldoListySplat = clvRozliczeniaSplata.Items.Cast<ContainerListViewItem>().Select(lv => (CLRozliczenia)lv.Tag).Sum(wierz => wierz.Wartosc - wierz.Splacona_kwota);
            //kontrola czy kasa na koncie moze poniesc zmiany na koncie
            if (aktKasy)
            {
                if ((rodzajRozl != CLRozliczenia.RodzajRozliczenia.Zobowiazania && saldoListySplat < 0)
                    || (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania && saldoListySplat > 0))
                {
                    saldoListySplat = saldoListySplat > 0 ? saldoListySplat : -1*saldoListySplat;
                    if (!SprawdzCzyMoznaWyplacicZKasy(saldoListySplat))
                    {
                        return;
                    }
                }
            }

            // A single transfer file is created on the first qualifying invoice and written once
            // after all items are paid.
            PlatnoscElixir ele = null;
            foreach (ContainerListViewItem item in clvRozliczeniaSplata.Items)
            {
                CLRozliczenia wierz = (CLRozliczenia)item.Tag;
                // A failed payment skips only that item's transfer entry. The loop continues with
                // the next row.
                if (SplacWierzytelnosc(wierz, wierz.Wartosc - wierz.Splacona_kwota, 0, formaSplaty.ZwrocDateSplaty(), nrSposobuPlatnosci))
                {
                    if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania && rbNieSplacone.Checked)
                    {
                        if (rodzaSpl == CLRozliczenia.RodzajSplaty.Przelew)
                        {
                            if (CLOgolne.AutomatyczneGenerowanieEliksir)
                            {
                                if (ele == null)
                                {
                                    ele = new PlatnoscElixir(KontrId, DateTime.Now);
                                }
                                ele.DodajFaktureDoPrzelewu(new DaneFakturyDoPrzelewu() { NrFaktury = wierz.FaktDostawcy, WartoscPlatnosci = (wierz.Wartosc - wierz.Splacona_kwota) });
                            }
                        }
                    }
                }
            }

            if (rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie || rodzaSpl == CLRozliczenia.RodzajSplaty.Gotówka)
            {
                // KontrId is the tab's chosen contractor, which this list mode needs on every tab
                // except cards.
                WystwaDokKasowy(KontrId);
            }

            if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania && rbNieSplacone.Checked)
            {
                if (rodzaSpl == CLRozliczenia.RodzajSplaty.Przelew)
                {
                    if (CLOgolne.AutomatyczneGenerowanieEliksir)
                    {
                        if (ele != null)
                            ele.ZapiszPlikElixir();
                    }
                }
            }

            // Clears the repayment panel before the reload refills the upper list.
            clvRozliczeniaSplata.Items.Clear();
            edDoSplaty.Clear();
            edVat.Clear();
            edNetto.Clear();
            listaDoSplaty.Clear();
            WczytajStrone(Strona.Pierwsza);
        }

        private void ZapiszPlatnoscElixir()
        { }


        /// <summary>
        /// Issues queued cash documents, KP first and then KW, followed by the card equivalents.
        /// Each kind is issued per item, the number of the first one is shown, and the list is then
        /// replaced by an empty dictionary.
        /// </summary>
        private void WystwaDokKasowy(int kid)
        {
            if (ListaDokKasKP.Count != 0 || ListaDokKasKW.Count != 0)
            {
                //Sprawdzanie dostepności kasy stanowiskowej
                if (CLKasaWew.ZwrocKaseDlaPC(CLOgolne.KasaPCID) != null
                    && CLKasaWew.ZwrocKaseDlaPC(CLOgolne.KasaPCID).FiliaId != CLOgolne.AktualnieWybranaFilia)
                {
                    MessageBox.Show("Brak dostepu do kasy stanowiskowej wybranej filii. Dokumety kasowe trzeba utworzyć ręcznie", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                String dok = "";
                bool pierwszy = true;
                if (ListaDokKasKP.Count != 0)
                {
                    
                    foreach (CLRozliczenia item in ListaDokKasKP.Keys)
                    {
                        string nrklienta = "";
                        // For KP, kind "Z" is identified by its supplier invoice number and every
                        // other kind by its own number. The KW block uses kind "D" instead.
                        if (item.Rodzaj_Dok == "Z")
                        { nrklienta = item.FaktDostawcy; }
                        else
                        { nrklienta = item.NumerDok; }

                        bool aktPov = item.Rodzaj_Dok.ContainsAny("G|T");

                        // pierwszy is true only for the first item of each list, and that call's
                        // returned number is the one reported.
                        string dokNew = CLKasa.WystawDokumentKP(item.Doksp_id, nrklienta, ListaDokKasKP[item], CLUzytkownik.Uzytkownik.Uzyt_id, kid, pierwszy, aktPov, CLOgolne.AktualnieWybranaFilia);
                        if (pierwszy)
                        { dok = dokNew; }
                        pierwszy = false;
                    }
                    ListaDokKasKP = new Dictionary<CLRozliczenia, decimal>();
                    MessageBox.Show("Wystawiono dokument " + dok);
                }

                pierwszy = true;
                if (ListaDokKasKW.Count != 0)
                {
                    foreach (CLRozliczenia item in ListaDokKasKW.Keys)
                    {
                        string nrklienta = "";
                        if (item.Rodzaj_Dok == "D")
                        { nrklienta = item.FaktDostawcy; }
                        else
                        { nrklienta = item.NumerDok; }
                        bool aktPov = item.Rodzaj_Dok.ContainsAny("G|T");

                        string dokNew = CLKasa.WystawDokumentKW(item.Doksp_id, nrklienta, ListaDokKasKW[item], CLUzytkownik.Uzytkownik.Uzyt_id, kid, pierwszy, aktPov);
                        if (pierwszy)
                        { dok = dokNew; }
                        pierwszy = false;
                    }
                    // dok now holds the first KW number; the KP number was already shown above.
                    ListaDokKasKW = new Dictionary<CLRozliczenia, decimal>();

                    MessageBox.Show("Wystawiono dokument " + dok);
                }

            }

            // Without card cash desk handling the card lists stay empty.
            if (!CLOgolne.KasaPolcard)
            {
                return;
            }

            // Card documents follow the same pattern as cash, without the branch cash desk check.
            if (ListaDokPolcardKP.Count != 0 || ListaDokPolcardKW.Count != 0)
            {
                String dok = "";
                bool pierwszy = true;
                if (ListaDokPolcardKP.Count != 0)
                {
                    foreach (CLRozliczenia item in ListaDokPolcardKP.Keys)
                    {
                        string nrklienta = "";
                        if (item.Rodzaj_Dok == "Z")
                        { nrklienta = item.FaktDostawcy; }
                        else
                        { nrklienta = item.NumerDok; }
                        string dokNew = CLKasa.WystawDokumentRozliczeniePolcardKP(item.Doksp_id, nrklienta, ListaDokPolcardKP[item], CLUzytkownik.Uzytkownik.Uzyt_id, kid, pierwszy, CLOgolne.AktualnieWybranaFilia);
                        if (pierwszy)
                        { dok = dokNew; }
                        pierwszy = false;
                    }
                    ListaDokPolcardKP = new Dictionary<CLRozliczenia, decimal>();
                    MessageBox.Show("Wystawiono dokument " + dok);
                }

                pierwszy = true;
                if (ListaDokPolcardKW.Count != 0)
                {
                    foreach (CLRozliczenia item in ListaDokPolcardKW.Keys)
                    {
                        string nrklienta = "";
                        if (item.Rodzaj_Dok == "Z")
                        { nrklienta = item.FaktDostawcy; }
                        else
                        { nrklienta = item.NumerDok; }
                        string dokNew = CLKasa.WystawDokumentRozliczeniePolcardKW(item.Doksp_id, nrklienta, ListaDokPolcardKW[item], CLUzytkownik.Uzytkownik.Uzyt_id, kid, pierwszy);
                        if (pierwszy)
                        { dok = dokNew; }
                        pierwszy = false;
                    }
                    ListaDokPolcardKW = new Dictionary<CLRozliczenia, decimal>();

                    MessageBox.Show("Wystawiono dokument " + dok);
                }

            }
        }      

        /// <summary>
        /// Spreads a paid-in amount over the repayment list in due-date order. It uses the
        /// contractor's overpayment first for each item. Opposite-signed items are settled in full
        /// when the list is a compensation. Any amount left over becomes or increases the
        /// overpayment.
        /// </summary>
        private void btSplataKwoty_Click(object sender, EventArgs e)
        {
            if (clvRozliczeniaSplata.Items.Count == 0)
            {
                return;
            }

            CLRozliczenia wierzytelnosc = (CLRozliczenia)clvRozliczeniaSplata.Items[0].Tag;
            CLKontrahent kontrahent = CLKontrahent.ZaladujKontrahenta(wierzytelnosc.Kontr_id);

            for (int i = 0; i < clvRozliczeniaSplata.Items.Count; i++)
            {
                CLRozliczenia wierzytelnosc_lista = (CLRozliczenia)clvRozliczeniaSplata.Items[i].Tag;
                if (SprawdzBlokadePlatnosciKontrahenta(kontrahent, wierzytelnosc_lista.WartoscPLN))
                {
                    return;
                }

                //wybieranie dokumentu z ktorego sie bedzie czytało metode platnosci
                if (wierzytelnosc.WartoscPLN < wierzytelnosc_lista.WartoscPLN)
                {
                    wierzytelnosc = wierzytelnosc_lista;
                }
            }


            // Compensation is decided here from the current repayment list, before any amounts are
            // read.
            SprawdzKompensate();
            decimal wplaconaKwota = 0, nadplata = 0, zaglosc = 0, wartosc = 0;
            bool dodajNadplateKontr = false;

            // An empty or non-numeric amount parses to 0 and ends the method.
            decimal.TryParse(edWplaconaKwota.Text, out wplaconaKwota);
            decimal.TryParse(edNadplata.Text.Replace(" ", ""), out nadplata);
            decimal doSplaty = decimal.Parse(edDoSplaty.Text.Replace(" ", ""));
            if (wplaconaKwota == 0)
                return;

            decimal wplKwota = wplaconaKwota;

            // For receivables and liabilities, a typed positive amount is negated when the total
            // due is negative; for example, due -120 with 50 typed becomes -50.
            if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania || rodzajRozl == CLRozliczenia.RodzajRozliczenia.Wierzytelnosci)
            {
                if (doSplaty < 0 && wplaconaKwota > 0)
                    wplaconaKwota = -1 * wplaconaKwota;
            }

            // Paying more than is due, in absolute terms, needs confirmation because the excess
            // becomes an overpayment.
            if (Math.Abs(wplaconaKwota) > Math.Abs(doSplaty))
            {
                if (MessageBox.Show("Wpłacona kwota jest większa od zaległości. Czy napewno chcesz stworzyć nadpłatę dla Kontrahneta ?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                { return; }
            }

            // A negative amount against a positive total raises the contractor's arrears and also
            // needs confirmation.
            if (wplaconaKwota < 0 && doSplaty > 0)
            {
                if (MessageBox.Show("Czy napeweno chcesz zwiększyć zaległość Kontrahenta ?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                { return; }
            }
            FmFormaSplaty formaSplaty = new FmFormaSplaty(false, jest_dk, wierzytelnosc.NrSposobuPlatnosci, wierzytelnosc.WartoscPLN);
            if (formaSplaty.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            rodzaSpl = formaSplaty.ZwrocRodzajSplaty();
            int nrSposobuPlatnosci = formaSplaty.ZwrocNrSposobuPlatnosci();

            // The cash desk check uses the same sign rule as btSplata_Click, applied to the typed
            // amount.
            if (formaSplaty.ZwrocAktualizacjaKasy())
            {
                //sprawdzanie stanu kasy
                if ((rodzajRozl != CLRozliczenia.RodzajRozliczenia.Zobowiazania && wplaconaKwota < 0)
                    || (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania && wplaconaKwota > 0))
                {
                    decimal doWyplaty = wplaconaKwota > 0 ? wplaconaKwota : -1*wplaconaKwota;
                    if (!SprawdzCzyMoznaWyplacicZKasy(doWyplaty))
                    {
                        return;
                    }
                }
            }

            if (rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie)
            {
                CLKasaKomunikat kk = CLKasa.SprawdzCzyMoznaWystawicDokGotowkowy(nrSposobuPlatnosci);
                if (!kk.Status)
                {
                    CLKomunikaty komunikaty = new CLKomunikaty();
                    komunikaty.Blad(String.Format(komunikaty.ZwrocTekst(1411), kk.Komunikat));
                    return;
                }
            }

            // Re-sorts by due date so the earliest due items get money first.
            clvRozliczeniaSplata.Sort(2, false, true);
            if (nadplata > 0)
            {
                // Remembers that an overpayment existed at the start, so it can be marked as used
                // up after the loop.
                dodajNadplateKontr = true;
            }

            // Opposite-signed items add their full value to the pool. For example, 100 paid with a
            // -40 note in the list gives a pool of 140, and the compensation branch below settles
            // the note itself with -40.
            foreach (ContainerListViewItem item in clvRozliczeniaSplata.Items)
            {
                CLRozliczenia wierz = (CLRozliczenia)item.Tag;
                if (wierz.Wartosc < 0 && wplaconaKwota >= 0)
                    wplaconaKwota += Math.Abs(wierz.Wartosc);
                else if (wierz.Wartosc > 0 && wplaconaKwota <= 0)
                    wplaconaKwota -= Math.Abs(wierz.Wartosc);
            }

            PlatnoscElixir ele = null;

            foreach (ContainerListViewItem item in clvRozliczeniaSplata.Items)
            {
                decimal nadplata_wyk = 0;
                CLRozliczenia wierz = (CLRozliczenia)item.Tag;
                zaglosc = wierz.Wartosc - wierz.Splacona_kwota;
                if (kompensata)
                {
                    // Uses the sign of the original typed amount (wplKwota), not the adjusted
                    // pool, to pick the items settled in full.
                    if (wierz.Wartosc < 0 && wplKwota >= 0)
                    {
                        if (SplacWierzytelnosc(wierz, wierz.Wartosc, nadplata_wyk, formaSplaty.ZwrocDateSplaty(), nrSposobuPlatnosci))
                        {
                            continue;
                        }
                        else
                        {
                            // A failed save stops the whole run. Payments already saved for
                            // earlier items stay, and cash entries queued so far remain in the
                            // dictionaries.
                            return;
                        }
                    }
                    else if (wierz.Wartosc > 0 && wplKwota <= 0)
                    {
                        if (SplacWierzytelnosc(wierz, wierz.Wartosc, nadplata_wyk, formaSplaty.ZwrocDateSplaty(), nrSposobuPlatnosci))
                        {
                            continue;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                // For an item with a negative balance: a positive pool leaves the item settled at
                // its own balance and the pool unchanged. Otherwise the whole pool goes into the
                // item and the pool drops to 0.
                if (zaglosc < 0)
                {
                    if (wplaconaKwota > 0)
                    {
                        wartosc = zaglosc;
                    }
                    else
                    {
                        wartosc = wplaconaKwota;
                        wplaconaKwota -= wplaconaKwota;
                    }
                }
                else
                {
                    // Positive balance: the overpayment alone covers the item; or the overpayment
                    // plus pool covers it; or everything left is used. For example, overpayment
                    // 30, pool 100 and items of 50, 60, 40 pay 50 (pool 80), 60 (pool 20) and 20
                    // (pool 0). Items after that get 0, which SplacWierzytelnosc does not save.
                    if (nadplata >= zaglosc)
                    {
                        wartosc = zaglosc;
                        nadplata -= wartosc;
                        nadplata_wyk = wartosc;
                    }
                    else if ((wplaconaKwota + nadplata) >= zaglosc)
                    {
                        wartosc = zaglosc;
                        wplaconaKwota -= (zaglosc - nadplata);
                        nadplata_wyk = nadplata;
                        nadplata = 0;
                    }
                    else
                    {
                        wartosc = (wplaconaKwota + nadplata);
                        wplaconaKwota -= wplaconaKwota;
                        nadplata_wyk = nadplata;
                        nadplata = 0;

                    }
                }
                // The overpayment portion is passed on so the queued cash document covers only the
                // money actually paid in.
                if (!SplacWierzytelnosc(wierz, wartosc, nadplata_wyk, formaSplaty.ZwrocDateSplaty(), nrSposobuPlatnosci))
                {
                    return;
                }
                if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania && rbNieSplacone.Checked)
                {
                    if (rodzaSpl == CLRozliczenia.RodzajSplaty.Przelew)
                    {
                        if (CLOgolne.AutomatyczneGenerowanieEliksir)
                        {
                            if (ele == null)
                            {
                                ele = new PlatnoscElixir(KontrId, DateTime.Now);
                            }
                            // Each transfer entry carries the amount allocated to that invoice,
                            // not the invoice's full balance.
                            ele.DodajFaktureDoPrzelewu(new DaneFakturyDoPrzelewu() { NrFaktury = wierz.FaktDostawcy, WartoscPlatnosci = wartosc });
                        }
                    }
                }
            }


            if (rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie || rodzaSpl == CLRozliczenia.RodzajSplaty.Gotówka)
            {
                WystwaDokKasowy(KontrId);
            }
            // An overpayment that existed and is now fully used is set to 0 with flag 'T'.
            if (nadplata == 0 && dodajNadplateKontr)
            {
                CLRozliczenia.AktualizujNadplateKontr(KontrId, 0, 'T');
            }

            // Money left in the pool is added to an overpayment that still remains, or saved as a
            // new one. For example, 25 left with no overpayment saves 25 and, for Wszystkie,
            // queues a KP of 25.
            if (wplaconaKwota != 0)          //jezeli kwotą wpłaconą przekracza kwotę wierzytelności to zostaje nadpłata dla kontrahenta
            {
                CLRozliczenia wierzytelnosc_add = new CLRozliczenia(CLKontrahent.ZaladujKontrahenta(KontrId), wplaconaKwota);
                if (nadplata > 0)
                {
                    CLRozliczenia.AktualizujNadplateKontr(KontrId, nadplata + wplaconaKwota, 'N');
                }
                else
                {
                    wierzytelnosc_add.ZapiszNadplateKontrahenta();
                }

                if (rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie)
                {
                    if (wierzytelnosc_add.Wartosc > 0)
                    {
                        ListaDokKasKP.Add(wierzytelnosc_add, wierzytelnosc_add.Wartosc);
                    }
                    else
                    {
                        ListaDokKasKW.Add(wierzytelnosc_add, -wierzytelnosc_add.Wartosc);
                    }
                }

                // The earlier WystwaDokKasowy call already emptied the lists, so this second call
                // issues only the overpayment's document.
                if (rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie)  //nadpłata
                {
                    WystwaDokKasowy(KontrId);
                }
            }

            if (rodzajRozl == CLRozliczenia.RodzajRozliczenia.Zobowiazania && rbNieSplacone.Checked)
            {
                if (rodzaSpl == CLRozliczenia.RodzajSplaty.Przelew)
                {
                    if (CLOgolne.AutomatyczneGenerowanieEliksir)
                    {
                        if (ele != null)
                            ele.ZapiszPlikElixir();
                    }
                }
            }

            // Clears the panel state; the reload refills the upper list.
            listaDoSplaty.Clear();
            edWplaconaKwota.Clear();
            clvRozliczeniaSplata.Items.Clear();
            
            WczytajStrone(Strona.Pierwsza);

        }

        /// <summary>
        /// True only when the repayment list holds both a positive and a negative value. Zero
        /// values count as neither.
        /// </summary>
        private void SprawdzKompensate()
        {
            bool kompensataDod = false, kompensataUjmn = false;
            foreach (ContainerListViewItem itemSplaty in clvRozliczeniaSplata.Items)
            {
                CLRozliczenia wierz = (CLRozliczenia)itemSplaty.Tag;
                if (wierz.Wartosc > 0)
                {
                    kompensataDod = true;
                }
                if (wierz.Wartosc < 0)
                {
                    kompensataUjmn = true;
                }
            }
            kompensata = (kompensataDod & kompensataUjmn);
        }

        private void cbPlatnosc_DropDownClosed(object sender, EventArgs e)
        {
            WczytajStrone(Strona.Pierwsza);
        }

        private void btZamknij_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Drags all checked rows, or the selected row when none are checked.
        /// </summary>
        private void clvRozliczenia_ItemDrag(object sender, ItemDragEventArgs e)
        {
            List<ContainerListViewItem> lista = new List<ContainerListViewItem>();
            foreach (ContainerListViewItem item in clvRozliczenia.Items)
            {
                if (item.CheckBoxState == CheckState.Checked)
                {
                    lista.Add(item);
                }
            }

            if (lista.Count == 0 && clvRozliczenia.SelectedItems.Count != 0)
            {
                lista.Add(clvRozliczenia.SelectedItems[0]);
            }

            this.DoDragDrop(lista, DragDropEffects.Move);
        }

        private void clvRozliczeniaSplata_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Takes the dragged list from the first data format, checks those rows and moves every
        /// checked row. Rows that were checked earlier move as well. The typed amount is cleared
        /// because the totals have changed.
        /// </summary>
        private void clvRozliczeniaSplata_DragDrop(object sender, DragEventArgs e)
        {
            string[] formats = e.Data.GetFormats();
            List<ContainerListViewItem> lista = (List<ContainerListViewItem>)e.Data.GetData(formats[0]);

            foreach (ContainerListViewItem item in lista)
            {
                item.CheckBoxState = CheckState.Checked;
            }
            PrzeniesNaListe(true, false, 0);
            if (!String.IsNullOrWhiteSpace(edWplaconaKwota.Text))
            {
                edWplaconaKwota.Text = null;
            }
        }

        /// <summary>
        /// Linear search of the repayment list by settlement id.
        /// </summary>
        private bool SprawdzCzyJestNaLiscie(int wierz_id)
        {
            foreach (ContainerListViewItem item in clvRozliczeniaSplata.Items)
            {
                if ((item.Tag as CLRozliczenia).Wierz_id == wierz_id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks a contractor for the current tab. Cancelling the dialog clears the contractor, so
        /// the tab shows all contractors again.
        /// </summary>
        private void btKontrahent_Click(object sender, EventArgs e)
        {
            FmWyborKontr kontrahent = new FmWyborKontr(0);

            if (kontrahent.ShowDialog() == DialogResult.OK)
            {
                CLKontrahent k = kontrahent.ZwrocWybranegoKontrahenta();
                KontrId = k.Kontr_id;
                KontrSkrot = k.Skrot;
                DaneKontrahenta = k;
                btKontrahent.Checked = true;
            }
            else
            {
                KontrId = 0;
                KontrSkrot = "";
                btKontrahent.Checked = false;
            }
            UstawKontrahenta();
            WczytajStrone(Strona.Pierwsza);
        }

        /// <summary>
        /// Clears the typed filter when the newly selected row's sort-column text no longer starts
        /// with it, ignoring case. For example, filter "ab" keeps a row "Abc" and clears on "Xyz".
        /// The cleared box does not reload, because the TextChanged handler ignores empty text.
        /// </summary>
        private void clvRozliczenia_SelectedItemsChanged(object sender, EventArgs e)
        {
            string wart_sort = "";
            ContainerListViewItem item = clvRozliczenia.SelectedItems[0];
            string sFiltr = edFiltr.Text;
            wart_sort = item.SubItems[clvRozliczenia.SortColumns[0].Index].Text.Trim();

            if (sFiltr != "")
            {
                if (wart_sort.Length >= sFiltr.Length)
                {
                    if (wart_sort.Substring(0, sFiltr.Length).ToLower() != sFiltr.ToLower())
                    {
                        edFiltr.Text = "";
                    }
                }
                else
                {
                    edFiltr.Text = "";
                }
            }
            UstawUprawnienia();
        }

        /// <summary>
        /// Deletes the selected payment child and works out the settlement's status afterwards.
        /// Later checks override earlier ones: 'N' when nothing remains paid, 'C' when something
        /// does, 'T' when the remaining paid amount still equals the full value. For example, value
        /// 500 paid as 200+300, removing 200 gives 'C'.
        /// </summary>
        private void btUsunSplate_Click(object sender, EventArgs e)
        {
            CLRozliczenia wierz = (CLRozliczenia)clvRozliczenia.SelectedItems[0].ParentItem.Tag;
            CLSplata splata = (CLSplata)clvRozliczenia.SelectedItems[0].Tag;
            char splacona = 'C';

            if (Math.Abs(wierz.Splacona_kwota) - Math.Abs(splata.Wartosc) == 0)
            {
                splacona = 'N';
            }
            if ((Math.Abs(wierz.Splacona_kwota) - Math.Abs(splata.Wartosc)) > 0)
            {
                splacona = 'C';
            }
            if (Math.Abs(wierz.Splacona_kwota) - Math.Abs(splata.Wartosc) == Math.Abs(wierz.Wartosc))
            {
                splacona = 'T';
            }

            if (Teksty.Pytanie("Czy chcesz usunąć spłate " + splata.Wartosc.ToString("### ### ##0.00") + " dokumentu " + wierz.NumerDok) != DialogResult.Yes)
            {
                return;
            }

            // The list is reloaded even when the deletion fails.
            if (!splata.UsunSplate(wierz.Wierz_id, splacona))
            {
                Teksty.Blad("Wystapił błąd podczas usuwania spłaty. Skontaktuj się z administratorem");
            }

            WczytajStrone(Strona.Pierwsza);
        }

        /// <summary>
        /// Pays out the contractor's overpayment. The stored overpayment is set to 0 whichever form
        /// is chosen. Only Wszystkie also issues a KW for the amount.
        /// </summary>
        private void btZwrocNadplate_Click(object sender, EventArgs e)
        {
            FmFormaSplaty f = new FmFormaSplaty(false, false, 0, 0);
            if (f.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.rodzaSpl = f.ZwrocRodzajSplaty();

            decimal nadplata = CLRozliczenia.ZwrocNadplateKontrahenta(KontrId);
            CLRozliczenia.AktualizujNadplateKontr(KontrId, 0, 'T');
            CLRozliczenia rozl = new CLRozliczenia(CLKontrahent.ZaladujKontrahenta(KontrId), nadplata);

            if (this.rodzaSpl == CLRozliczenia.RodzajSplaty.Wszystkie)
            {
                ListaDokKasKW.Add(rozl, rozl.Wartosc);
                WystwaDokKasowy(KontrId);
            }

            nadplata = 0;
            this.edNadplata.Text = nadplata.ToString("### ### ##0.00");
            btZwrocNadplate.Enabled = false;
        }

        private void btKontekstFilii_Click(object sender, EventArgs e)
        {
            UstawKontekstFilii();
        }

        /// <summary>
        /// Handles the module parameter: "o" refreshes, "f" switches to all branches, and
        /// "D|kind|number" or "F|kind|number" opens the settlement of one document. Split always
        /// returns at least one element, and p[2] is read without a length check.
        /// </summary>
        protected override void UstawParametrModulu()
        {
            String par = ParametrModulu.ToString();

            if (par == "o")
            {
                Odswiez();
            }

            if (par == "f")
            {
                if (!btKontekstFilii.Checked)
                {
                    btKontekstFilii.Checked = true;
                    UstawKontekstFilii();
                }
            }

            String[] p = par.Split(new char[] { '|' });
            if (p.Length > 0)
            {
                if (p[0] == "D" || p[0] == "F")
                {
                    // Each SelectedTab change raises SelectedIndexChanged, which already runs
                    // Odswiez for the new tab.
                    if (p[0] == "F")
                    tcRozliczenia.SelectedTab = pagePobranie;

                    String wyszFiltr = p[2];

                    // Kinds containing D, Z or Q open the liabilities tab with the base class's
                    // contractor. Any other kind stores that contractor in the receivables slot.
                    if (p[1].ContainsAny("D|Z|Q"))
                    {
                        KontrZob_id = base.KontrId;
                        KontrZob_skrot = base.KontrSkrot;
                        tcRozliczenia.SelectedTab = pageZobowiazania;
                    }
                    else
                    {
                        KontrWierz_id = base.KontrId;
                        KontrWierz_skrot = base.KontrSkrot;
                    }
                    DaneKontrahenta = CLKontrahent.ZaladujKontrahenta(base.KontrId);
                    btKontrahent.Checked = true;
                    UstawKontrahenta();
                    Odswiez();

                    // A result other than "N" switches to the history view, and "C" also ticks
                    // "partly paid"; both changes reload through their handlers.
                    String cs = CLRozliczenia.SprawdzCzySplacone(wyszFiltr);
                    if (cs != "N")
                    {
                        rbSplacone.Checked = true;
                        if (cs == "C")
                        {
                            cbSplaconeCzesciowe.Checked = true;
                        }
                    }

                    clvRozliczenia.Sort(0, SortOrder.Ascending, true);
                    UstawPoleSort(0);
                    WczytajStrone(Strona.Pierwsza);
                    // The unpaid view is unpaged, so the document is located in the loaded rows.
                    // The history view is paged, so the number is sent as a query filter.
                    if (rbNieSplacone.Checked)
                    {
                        clvRozliczenia.LocateSorted(wyszFiltr, true, true);
                    }
                    else
                    {
                        ZaladujListeKlawisz(wyszFiltr, "", "");
                    }


                }
            }
        }

        /// <summary>
        /// "Pay list" is allowed only with no amount typed (empty or "0"). With an amount, only
        /// paying from the amount applies.
        /// </summary>
        private void tsBtSplata_Click(object sender, EventArgs e)
        {
            String warto = edWplaconaKwota.Text.Trim();
            if ((warto == "") || (warto == "0"))
            {
                btSplataListy.Enabled = true;
            }
            else
            {
                btSplataListy.Enabled = false;
            }
        }

        private void clvRozliczeniaSplata_ColumnClick(object sender, ContainerListViewEventArgs e)
        {
            // Only the due-date column re-sorts the repayment list, which keeps that column as its
            // sort.
            if (e.ColumnHeader.Index == 2)
            {
                clvRozliczeniaSplata.Sort(2, false, true);
            }
        }

        private void cbSplaconeCzesciowe_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored during construction; afterwards it drops the remembered checks and reloads.
            if (konstruktor) return;

            ZaznaczonePobranie.Clear();
            ZaznaczonePolCard.Clear();
            WczytajStrone(Strona.Pierwsza);
        }

        private void FmRozliczenia_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves the "partly paid" setting that the constructor reads back.
            CLConfig.ZapiszKlucz("SplaconeCzesciowe", cbSplaconeCzesciowe.Checked ? "T" : "N");
        }

        /// <summary>
        /// Prints a payment or transfer form for the amount due on the receivables or liabilities
        /// tab, using the central branch's data.
        /// </summary>
        private void btDrukFormularz_Click(object sender, EventArgs e)
        {
            if (clvRozliczeniaSplata.Items.Count == 0)
            {
                return;
            }

            Decimal sumaDoSplaty = Decimal.Zero;
            string doWplacenia = edDoSplaty.Text.Replace(" ", "");

            try
            {
                sumaDoSplaty = Decimal.Parse(doWplacenia);
            }
            catch
            {
                if (doWplacenia.Contains(","))
                {
                    doWplacenia = doWplacenia.Replace(',', '.');
                }
                else
                {
                    doWplacenia = doWplacenia.Replace('.', ',');
                }

                sumaDoSplaty = Decimal.Parse(doWplacenia);
            }

            if (sumaDoSplaty <= Decimal.Zero)
            {
                MessageBox.Show("Nieprawidłowa kwota do przelewu.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            String name = tcRozliczenia.SelectedTab.Name;

            // Tabs are told apart by their designer names here.
            if (name != "pageWierzytelnosci" && name != "pageZobowiazania")
            {
                return;
            }

            CLKontrahent kontr = CLKontrahent.ZaladujKontrahenta(KontrId);
            int idCal = CLListaFilii.DajIdCentrali(false);
            var slow = CLListaFilii.ZwrocSlownikIdFilia(false);
            // The central branch is read from the dictionary by key, which throws if its id is
            // missing.
            CLNFilia charakFilii = slow[idCal];

            FmDrukFormularza f = new FmDrukFormularza(charakFilii, kontr, sumaDoSplaty, name);

            f.ShowDialog();
        }

        private void cbPosrednik_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped during construction. The intermediary checks are cleared because a different
            // method lists different rows.
            if (konstruktor) return;
            
            ZaznaczonePobranie.Clear();
            WczytajStrone(Strona.Pierwsza);
        }

        private void cmiNumerPrzewozowy_Click(object sender, EventArgs e)
        {
            FmNumerPrzewozowy f = new FmNumerPrzewozowy();
            if (f.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            List<int> lista = new List<int>();
            // Rows with a checkbox get the number. When nothing is checked the selected row is
            // checked first.
            if (clvRozliczenia.CheckedListView)
            {
                // Checking the selected row first makes it part of CheckedItems, so it is included
                // in the list below.
                if (clvRozliczenia.CheckedItems.Count == 0)
                {
                    clvRozliczenia.SelectedItems[0].CheckBoxState = CheckState.Checked;
                }
                foreach (ContainerListViewItem item in clvRozliczenia.CheckedItems)
                {
                    lista.Add(item.Id);
                }
            }
            else
            {
                lista.Add(clvRozliczenia.SelectedItems[0].Id);
            }

            // All ids are saved in one call. On failure no row in the list is changed.
            if (!CLRozliczenia.ZapiszNumerPrzewozowy(lista.ToArray(), f.ZwrocNumer()))
            {
                Teksty.Blad(702);
                return;
            }

            if (clvRozliczenia.CheckedListView)
            {
                foreach (ContainerListViewItem item in clvRozliczenia.Items)
                {
                    if (item.CheckBoxState == CheckState.Checked)
                    {
                        item.SubItems[1].Text = f.ZwrocNumer();
                        // Rows are unchecked after their number is filled in.
                        item.CheckBoxState = CheckState.Unchecked;
                    }
                }
            }
            else
            {
                clvRozliczenia.SelectedItems[0].SubItems[1].Text = f.ZwrocNumer();
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes the selected row from the repayment list and from listaDoSplaty, then recomputes
        /// the totals. The row reappears in the upper list only after the next reload, because
        /// moving it already removed it there.
        /// </summary>
        private void btUsun_Click(object sender, EventArgs e)
        {
            if (clvRozliczeniaSplata.SelectedItems.Count == 0)
            {
                return;
            }

            ContainerListViewItem item = clvRozliczeniaSplata.SelectedItems[0];
            CLRozliczenia wierz = (CLRozliczenia)item.Tag;
            listaDoSplaty.Remove(wierz.Wierz_id);
            clvRozliczeniaSplata.Items.Remove(item);

            PodsumujRozliczenia();
        }

        private void clvRozliczeniaSplata_SelectedItemsChanged(object sender, EventArgs e)
        {
            UstawUprawnienia();
        }

        private void edFiltr_KeyDown(object sender, KeyEventArgs e)
        {
            if (!edFiltr.Enabled) return;
            // Keystrokes without Ctrl move focus to the list, whose KeyPress builds the filter.
            // Editing keys return focus to the box.
            if (e.Modifiers != Keys.Control)
            {
                clvRozliczenia.Focus();
            }
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.ShiftKey)
            {
                edFiltr.Focus();
            }
        }

        /// <summary>
        /// Debounce: fires 200 ms after the last change, stops itself and reloads with the box
        /// text. Typing "ABC" quickly therefore causes one query for "ABC".
        /// </summary>
        private void timKlawisz_Tick(object sender, EventArgs e)
        {
            this.timKlawisz.Stop();
            this.ZaladujListeKlawisz(edFiltr.Text, "", "");
        }

        private void edFiltr_TextChanged(object sender, EventArgs e)
        {
            // Emptying the box does not reload; Escape and the clear-filter button handle that.
            if (!edFiltr.Enabled) return;
            if (edFiltr.Text == "")
            { return; }
            this.timKlawisz.Stop();
            this.timKlawisz.Start();
        }

        /// <summary>
        /// A payment demand needs at least one item in the repayment list and a chosen contractor
        /// record.
        /// </summary>
        private void tsbWezwanieDoZaplaty_Click(object sender, EventArgs e)
        {
            if (clvRozliczeniaSplata.Items.Count == 0)
            {
                Teksty.Informacja("Należy wybrać faktury, których wezwanie będzie dotyczyć.");
                return;
            }
            if (DaneKontrahenta == null)
            {
                Teksty.Informacja("Brak wybranego kontrahenta.");
                return;
            }
            FmWezwanieDoZaplaty f = new FmWezwanieDoZaplaty(this.ZwrocDokumentyDoWezwania(), DaneKontrahenta);
            f.ShowDialog();
        }

        /// <summary>
        /// Asks which document kinds to leave out (a pipe-separated list), then builds one demand
        /// entry per remaining row. Overdue days count to today even for part-paid rows; for
        /// example, due 3 days ago gives 3.
        /// </summary>
        private List<WezwanieDoZaplatyDokument> ZwrocDokumentyDoWezwania()
        {
            List<WezwanieDoZaplatyDokument> dokumenty = new List<WezwanieDoZaplatyDokument>();
            FmUwzglednienieKorekt fk = new FmUwzglednienieKorekt();
            fk.ShowDialog();
            List<string> nieUwzgledniane = fk.NieUwzgledniane.Split('|').ToList();

            foreach (ContainerListViewItem lvi in clvRozliczeniaSplata.Items)
            {
                var rozliczenie = lvi.Tag as CLRozliczenia;
                if (rozliczenie == null) continue;
                if (nieUwzgledniane.Contains(rozliczenie.Rodzaj_Dok)) continue;

                TimeSpan ts = DateTime.Now.Date - rozliczenie.TerminPlatnosci.Date;
                int zwloka = (int)ts.TotalDays;
                if (zwloka < 0)
                    zwloka = 0;
                decimal zaleglosc = rozliczenie.Wartosc - rozliczenie.Splacona_kwota;

                dokumenty.Add(new WezwanieDoZaplatyDokument()
                {
                    DataWystawienia = rozliczenie.DataWystawienia,
                    KwotaZalegla = zaleglosc,
                    KwotaZaplaty = rozliczenie.Wartosc,
                    Numer = rozliczenie.NumerDok,
                    TerminZaplaty = rozliczenie.TerminPlatnosci,
                    Zwloka = zwloka
                });
            }
            return dokumenty;
        }

        private void FmRozliczenia_Shown(object sender, EventArgs e)
        {
            // Without any visible tab, the form informs the user and closes as soon as it is
            // shown.
            if (!czyTabIstnieje)
            {
                CLKomunikaty komunikaty = new CLKomunikaty();
                komunikaty.Informacja(Teksty.ZwrocTekst(2214));
                this.Close();
            }
        }

        /// <summary>
        /// Loads a document header by id and wraps the first row as a sales document. It returns
        /// null when no row comes back.
        /// </summary>
        private CLDokumentBase PobierzDokument(int idDok, string rodzaj)
        {
            ZWDokument doks = new ZWDokument();
            DataTable tabela = doks.ZaladujNaglowekDokumentu(idDok, false);

            if (tabela.Rows?.Count > 0)
            {
                return new CLDokumentSp(tabela.Rows[0]);
            }

            return null;
        }

        private void WyswietlPozycjeDokumentu()
        {
            if (clvRozliczenia.SelectedItems.Count == 0)
            {
                return;
            }

            // Only settlement rows (level 1) have a document; payment children are ignored.
            if (clvRozliczenia.SelectedItems[0].Level != 1)
            {
                return;
            }

            CLRozliczenia rozliczenie = (CLRozliczenia)clvRozliczenia.SelectedItems[0].Tag;
            
            // Checks the right for this document kind on top of the general preview right.
            if (!SprawdzUprawnienieWyswietlaniaPozycji(rozliczenie.Rodzaj_Dok))
            {
                CLKomunikaty k = new CLKomunikaty();
                k.BrakUprawnien();
                return;
            }
            
            CLDokumentBase dokument = PobierzDokument(rozliczenie.Doksp_id, rozliczenie.Rodzaj_Dok);

            if (dokument != null)
            {
                // Opens a read-only preview of the document lines without blocking this form.
                FmPozycje f = new FmPozycje(dokument, FmDokumenty.TrybDokumentow.Podglad, false, false, false, false);
                f.Show();
            }
            

        }

        private void clvRozliczenia_DoubleClick(object sender, EventArgs e)
        {
            // Double-click previews only with at least one view right; the context-menu item calls
            // the preview directly.
            if (!prawoPodgladuPozycji)
            {
                return;
            }

            WyswietlPozycjeDokumentu();
        }

        private void cmiPozycje_Click(object sender, EventArgs e)
        {
            WyswietlPozycjeDokumentu();
        }

        /// <summary>
        /// Copies one number per line from the repayment list to the clipboard: supplier invoice
        /// numbers on the liabilities tab, own numbers otherwise. With an empty list the clipboard
        /// is left as it is.
        /// </summary>
        private void btKopiujNumery_Click(object sender, EventArgs e)
        {
            string numery = "";

            foreach (ContainerListViewItem item in clvRozliczeniaSplata.Items)
            {
                CLRozliczenia rozl = (CLRozliczenia)item.Tag;
                if (tcRozliczenia.SelectedTab == pageZobowiazania)
                {
                    numery += rozl.FaktDostawcy + Environment.NewLine;
                }
                else
                {
                    numery += rozl.NumerDok + Environment.NewLine;
                }
            }

            if (!string.IsNullOrEmpty(numery))
            {
                Clipboard.SetText(numery);
            }
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tcRozliczenia;
        private System.Windows.Forms.TabPage pageWierzytelnosci;
        private System.Windows.Forms.TabPage pageZobowiazania;
        private System.Windows.Forms.SplitContainer splCWierzytelnosci;
        /// <summary>
        /// Upper tree list of settlements, with payments as children.
        /// </summary>
        private ContainerListView clvRozliczenia;
        private System.Windows.Forms.ToolStrip toolStrip4;
        /// <summary>
        /// Lower list of items chosen for repayment; it accepts drops from the upper list.
        /// </summary>
        private ContainerListView clvRozliczeniaSplata;
        private System.Windows.Forms.ToolStripTextBox edWplaconaKwota;
        private System.Windows.Forms.ToolStripLabel lbWplacono;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbNadplata;
        private System.Windows.Forms.TextBox edNadplata;
        private System.Windows.Forms.TextBox edWartoscWierzytelnosci;
        private System.Windows.Forms.Label lbWartWierz;
        private System.Windows.Forms.Button btData;
        private System.Windows.Forms.TextBox edZaleglosc;
        private System.Windows.Forms.Label lbZalegl;
        private System.Windows.Forms.ToolStripDropDownButton tsBtPrzeniesNaListe;
        private System.Windows.Forms.ToolStripMenuItem btZaznaczone;
        private System.Windows.Forms.ToolStripMenuItem btPrzeterminowane;
        private System.Windows.Forms.ToolStripMenuItem btWszystkie;
        private System.Windows.Forms.ToolStripMenuItem btZwloka;
        private System.Windows.Forms.ToolStripTextBox tsedZwlokaIle;
        private System.Windows.Forms.ToolStripButton btWyczysc;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton tsBtSplata;
        private System.Windows.Forms.ToolStripMenuItem btSplataKwoty;
        private System.Windows.Forms.ToolStripMenuItem btSplataListy;
        private System.Windows.Forms.Label lbDoSplaty;
        private System.Windows.Forms.TextBox edDoSplaty;
        private System.Windows.Forms.RadioButton rbSplacone;
        private System.Windows.Forms.RadioButton rbNieSplacone;
        private kLinia kLinia3;
        private kLinia kLinia4;
        private System.Windows.Forms.CheckBox chbPrzeterminowane;
        private System.Windows.Forms.Button btZamknij;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btKontrahent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btSplata;
        private System.Windows.Forms.TabPage pagePolCard;
        private System.Windows.Forms.ToolStripButton btUsunSplate;
        private System.Windows.Forms.TabPage pageKaucje;
        private System.Windows.Forms.ToolStripButton btZwrocNadplate;
        private System.Windows.Forms.ToolStripButton btKontekstFilii;
        private System.Windows.Forms.CheckBox cbSplaconeCzesciowe;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btDrukFormularz;
        private System.Windows.Forms.TabPage pagePobranie;
        private System.Windows.Forms.Label lbPosrednik;
        private System.Windows.Forms.ComboBox cbPosrednik;
        private System.Windows.Forms.ContextMenuStrip cmPosrednik;
        private System.Windows.Forms.ToolStripMenuItem cmiNumerPrzewozowy;
        private System.Windows.Forms.ToolStripMenuItem cmiPozycje;
        private System.Windows.Forms.ToolStripButton btUsun;
        private System.Windows.Forms.TextBox edFiltr;
        /// <summary>
        /// Local search box used instead of edFiltr in the unpaid checkbox view.
        /// </summary>
        private FilterTextBox edFiltrSzukaj;
        /// <summary>
        /// Debounce timer for typed filtering, set to 200 ms in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Timer timKlawisz;
        private System.Windows.Forms.ToolStripButton tsbWezwanieDoZaplaty;
        private System.Windows.Forms.TextBox edVat;
        private System.Windows.Forms.Label lbVat;
        private System.Windows.Forms.TextBox edNetto;
        private System.Windows.Forms.Label lbNetto;
        private System.Windows.Forms.Button btCzyscFiltr;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btKopiujNumery;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both lists, the filters and the totals panel sit in splCWierzytelnosci
        /// on the receivables page, and the other tab pages start empty until Odswiez re-parents
        /// the container. Event handlers are wired here, except the amount box KeyPress and the
        /// Mono-only KeyUp added in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmRozliczenia));
            this.tcRozliczenia = new System.Windows.Forms.TabControl();
            this.pageWierzytelnosci = new System.Windows.Forms.TabPage();
            this.splCWierzytelnosci = new System.Windows.Forms.SplitContainer();
            this.edFiltrSzukaj = new FilterTextBox();
            this.edFiltr = new System.Windows.Forms.TextBox();
            this.btCzyscFiltr = new System.Windows.Forms.Button();
            this.lbPosrednik = new System.Windows.Forms.Label();
            this.cbPosrednik = new System.Windows.Forms.ComboBox();
            this.cbSplaconeCzesciowe = new System.Windows.Forms.CheckBox();
            this.rbSplacone = new System.Windows.Forms.RadioButton();
            this.rbNieSplacone = new System.Windows.Forms.RadioButton();
            this.btData = new System.Windows.Forms.Button();
            this.kLinia3 = new kLinia();
            this.clvRozliczenia = new ContainerListView();
            this.kLinia4 = new kLinia();
            this.chbPrzeterminowane = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.edNetto = new System.Windows.Forms.TextBox();
            this.lbNetto = new System.Windows.Forms.Label();
            this.edVat = new System.Windows.Forms.TextBox();
            this.edWartoscWierzytelnosci = new System.Windows.Forms.TextBox();
            this.lbVat = new System.Windows.Forms.Label();
            this.lbDoSplaty = new System.Windows.Forms.Label();
            this.lbNadplata = new System.Windows.Forms.Label();
            this.edDoSplaty = new System.Windows.Forms.TextBox();
            this.edNadplata = new System.Windows.Forms.TextBox();
            this.edZaleglosc = new System.Windows.Forms.TextBox();
            this.lbZalegl = new System.Windows.Forms.Label();
            this.lbWartWierz = new System.Windows.Forms.Label();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.tsBtSplata = new System.Windows.Forms.ToolStripDropDownButton();
            this.btSplataKwoty = new System.Windows.Forms.ToolStripMenuItem();
            this.btSplataListy = new System.Windows.Forms.ToolStripMenuItem();
            this.edWplaconaKwota = new System.Windows.Forms.ToolStripTextBox();
            this.lbWplacono = new System.Windows.Forms.ToolStripLabel();
            this.tsBtPrzeniesNaListe = new System.Windows.Forms.ToolStripDropDownButton();
            this.btZaznaczone = new System.Windows.Forms.ToolStripMenuItem();
            this.btPrzeterminowane = new System.Windows.Forms.ToolStripMenuItem();
            this.btWszystkie = new System.Windows.Forms.ToolStripMenuItem();
            this.btZwloka = new System.Windows.Forms.ToolStripMenuItem();
            this.tsedZwlokaIle = new System.Windows.Forms.ToolStripTextBox();
            this.btUsun = new System.Windows.Forms.ToolStripButton();
            this.btWyczysc = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btZwrocNadplate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btDrukFormularz = new System.Windows.Forms.ToolStripButton();
            this.tsbWezwanieDoZaplaty = new System.Windows.Forms.ToolStripButton();
            this.clvRozliczeniaSplata = new ContainerListView();
            this.pageZobowiazania = new System.Windows.Forms.TabPage();
            this.pagePolCard = new System.Windows.Forms.TabPage();
            this.pageKaucje = new System.Windows.Forms.TabPage();
            this.pagePobranie = new System.Windows.Forms.TabPage();
            this.cmiPozycje = new System.Windows.Forms.ToolStripMenuItem();
            this.btZamknij = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btKontrahent = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btSplata = new System.Windows.Forms.ToolStripButton();
            this.btUsunSplate = new System.Windows.Forms.ToolStripButton();
            this.btKontekstFilii = new System.Windows.Forms.ToolStripButton();
            this.cmPosrednik = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiNumerPrzewozowy = new System.Windows.Forms.ToolStripMenuItem();
            this.timKlawisz = new System.Windows.Forms.Timer(this.components);
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btKopiujNumery = new System.Windows.Forms.ToolStripButton();
            this.tcRozliczenia.SuspendLayout();
            this.pageWierzytelnosci.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splCWierzytelnosci)).BeginInit();
            this.splCWierzytelnosci.Panel1.SuspendLayout();
            this.splCWierzytelnosci.Panel2.SuspendLayout();
            this.splCWierzytelnosci.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.cmPosrednik.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcRozliczenia
            // 
            this.tcRozliczenia.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcRozliczenia.Controls.Add(this.pageWierzytelnosci);
            this.tcRozliczenia.Controls.Add(this.pageZobowiazania);
            this.tcRozliczenia.Controls.Add(this.pagePolCard);
            this.tcRozliczenia.Controls.Add(this.pageKaucje);
            this.tcRozliczenia.Controls.Add(this.pagePobranie);
            this.tcRozliczenia.ItemSize = new System.Drawing.Size(120, 18);
            this.tcRozliczenia.Location = new System.Drawing.Point(10, 34);
            this.tcRozliczenia.Multiline = true;
            this.tcRozliczenia.Name = "tcRozliczenia";
            this.tcRozliczenia.SelectedIndex = 0;
            this.tcRozliczenia.Size = new System.Drawing.Size(1087, 623);
            this.tcRozliczenia.TabIndex = 8;
            this.tcRozliczenia.SelectedIndexChanged += new System.EventHandler(this.tcRozliczenia_SelectedIndexChanged);
            // 
            // pageWierzytelnosci
            // 
            this.pageWierzytelnosci.Controls.Add(this.splCWierzytelnosci);
            this.pageWierzytelnosci.Location = new System.Drawing.Point(4, 22);
            this.pageWierzytelnosci.Name = "pageWierzytelnosci";
            this.pageWierzytelnosci.Padding = new System.Windows.Forms.Padding(3);
            this.pageWierzytelnosci.Size = new System.Drawing.Size(1079, 597);
            this.pageWierzytelnosci.TabIndex = 0;
            this.pageWierzytelnosci.Text = "Wierzytelności";
            this.pageWierzytelnosci.UseVisualStyleBackColor = true;
            // 
            // splCWierzytelnosci
            // 
            this.splCWierzytelnosci.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.splCWierzytelnosci.Location = new System.Drawing.Point(6, 6);
            this.splCWierzytelnosci.Name = "splCWierzytelnosci";
            this.splCWierzytelnosci.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splCWierzytelnosci.Panel1.Controls.Add(this.edFiltrSzukaj);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.edFiltr);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.btCzyscFiltr);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.lbPosrednik);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.cbPosrednik);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.cbSplaconeCzesciowe);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.rbSplacone);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.rbNieSplacone);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.btData);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.kLinia3);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.clvRozliczenia);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.kLinia4);
            this.splCWierzytelnosci.Panel1.Controls.Add(this.chbPrzeterminowane);
            this.splCWierzytelnosci.Panel2.Controls.Add(this.panel1);
            this.splCWierzytelnosci.Panel2.Controls.Add(this.toolStrip4);
            this.splCWierzytelnosci.Panel2.Controls.Add(this.clvRozliczeniaSplata);
            this.splCWierzytelnosci.Size = new System.Drawing.Size(1066, 585);
            this.splCWierzytelnosci.SplitterDistance = 365;
            this.splCWierzytelnosci.TabIndex = 11;
            // 
            // edFiltrSzukaj
            // 
            this.edFiltrSzukaj.Location = new System.Drawing.Point(3, 16);
            this.edFiltrSzukaj.Name = "edFiltrSzukaj";
            this.edFiltrSzukaj.SelectionStart = 0;
            this.edFiltrSzukaj.Size = new System.Drawing.Size(133, 20);
            this.edFiltrSzukaj.TabIndex = 24;
            this.edFiltrSzukaj.ToolTipEraseText = null;
            // 
            // edFiltr
            // 
            this.edFiltr.Location = new System.Drawing.Point(3, 16);
            this.edFiltr.Name = "edFiltr";
            this.edFiltr.Size = new System.Drawing.Size(120, 20);
            this.edFiltr.TabIndex = 23;
            this.edFiltr.TextChanged += new System.EventHandler(this.edFiltr_TextChanged);
            this.edFiltr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edFiltr_KeyDown);
            // 
            // btCzyscFiltr
            // 
            this.btCzyscFiltr.Enabled = false;
            this.btCzyscFiltr.Image = ((System.Drawing.Image)(resources.GetObject("btCzyscFiltr.Image")));
            this.btCzyscFiltr.Location = new System.Drawing.Point(191, 13);
            this.btCzyscFiltr.Name = "btCzyscFiltr";
            this.btCzyscFiltr.Size = new System.Drawing.Size(32, 26);
            this.btCzyscFiltr.TabIndex = 25;
            this.btCzyscFiltr.UseVisualStyleBackColor = true;
            this.btCzyscFiltr.Click += new System.EventHandler(this.btCzyscFiltr_Click);
            // 
            // lbPosrednik
            // 
            this.lbPosrednik.AutoSize = true;
            this.lbPosrednik.Location = new System.Drawing.Point(603, 17);
            this.lbPosrednik.Name = "lbPosrednik";
            this.lbPosrednik.Size = new System.Drawing.Size(90, 13);
            this.lbPosrednik.TabIndex = 22;
            this.lbPosrednik.Text = "Sposób płatności";
            // 
            // cbPosrednik
            // 
            this.cbPosrednik.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPosrednik.FormattingEnabled = true;
            this.cbPosrednik.Location = new System.Drawing.Point(699, 14);
            this.cbPosrednik.Name = "cbPosrednik";
            this.cbPosrednik.Size = new System.Drawing.Size(132, 21);
            this.cbPosrednik.TabIndex = 21;
            this.cbPosrednik.SelectedIndexChanged += new System.EventHandler(this.cbPosrednik_SelectedIndexChanged);
            // 
            // cbSplaconeCzesciowe
            // 
            this.cbSplaconeCzesciowe.AutoSize = true;
            this.cbSplaconeCzesciowe.Location = new System.Drawing.Point(462, 16);
            this.cbSplaconeCzesciowe.Name = "cbSplaconeCzesciowe";
            this.cbSplaconeCzesciowe.Size = new System.Drawing.Size(124, 17);
            this.cbSplaconeCzesciowe.TabIndex = 20;
            this.cbSplaconeCzesciowe.Text = "spłacone częściowe";
            this.cbSplaconeCzesciowe.UseVisualStyleBackColor = true;
            this.cbSplaconeCzesciowe.CheckedChanged += new System.EventHandler(this.cbSplaconeCzesciowe_CheckedChanged);
            // 
            // rbSplacone
            // 
            this.rbSplacone.AutoSize = true;
            this.rbSplacone.Location = new System.Drawing.Point(364, 16);
            this.rbSplacone.Name = "rbSplacone";
            this.rbSplacone.Size = new System.Drawing.Size(60, 17);
            this.rbSplacone.TabIndex = 0;
            this.rbSplacone.Text = "Historia";
            this.rbSplacone.UseVisualStyleBackColor = true;
            this.rbSplacone.CheckedChanged += new System.EventHandler(this.rBSplacone_CheckedChanged);
            // 
            // rbNieSplacone
            // 
            this.rbNieSplacone.AutoSize = true;
            this.rbNieSplacone.Checked = true;
            this.rbNieSplacone.Location = new System.Drawing.Point(263, 16);
            this.rbNieSplacone.Name = "rbNieSplacone";
            this.rbNieSplacone.Size = new System.Drawing.Size(86, 17);
            this.rbNieSplacone.TabIndex = 0;
            this.rbNieSplacone.TabStop = true;
            this.rbNieSplacone.Text = "Niespłacone";
            this.rbNieSplacone.UseVisualStyleBackColor = true;
            this.rbNieSplacone.CheckedChanged += new System.EventHandler(this.rBSplacone_CheckedChanged);
            // 
            // btData
            // 
            this.btData.BackColor = System.Drawing.Color.Transparent;
            this.btData.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btData.BackgroundImage")));
            this.btData.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btData.Location = new System.Drawing.Point(149, 13);
            this.btData.Name = "btData";
            this.btData.Size = new System.Drawing.Size(32, 26);
            this.btData.TabIndex = 4;
            this.btData.UseVisualStyleBackColor = false;
            this.btData.Click += new System.EventHandler(this.btData_Click);
            // 
            // kLinia3
            // 
            this.kLinia3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.kLinia3.Location = new System.Drawing.Point(442, 7);
            this.kLinia3.Name = "kLinia3";
            this.kLinia3.Size = new System.Drawing.Size(1, 32);
            this.kLinia3.TabIndex = 19;
            this.kLinia3.TabStop = false;
            this.kLinia3.Text = "kLinia3";
            // 
            // clvRozliczenia
            // 
            this.clvRozliczenia.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.clvRozliczenia.BackColorAlternating = System.Drawing.Color.AliceBlue;
            this.clvRozliczenia.DefaultItemHeight = 20;
            this.clvRozliczenia.FilterStronicowanieObslugaWewnetrzna = false;
            this.clvRozliczenia.FilterTextBox = null;
            this.clvRozliczenia.GridLineColor = System.Drawing.Color.Silver;
            this.clvRozliczenia.GridLines = GridLines.Both;
            this.clvRozliczenia.InactiveColors = false;
            this.clvRozliczenia.KonfigurujKolumny = true;
            this.clvRozliczenia.Location = new System.Drawing.Point(3, 46);
            this.clvRozliczenia.Name = "clvRozliczenia";
            this.clvRozliczenia.RozmiarStrony = 50;
            this.clvRozliczenia.ScrollPoziomyKlawisz = true;
            this.clvRozliczenia.ShowPlusMinus = true;
            this.clvRozliczenia.ShowRootTreeLines = true;
            this.clvRozliczenia.ShowTreeLines = true;
            this.clvRozliczenia.Size = new System.Drawing.Size(1060, 320);
            this.clvRozliczenia.Stronicowanie = true;
            this.clvRozliczenia.TabIndex = 0;
            this.clvRozliczenia.ToolTipNaCalejKolumnie = false;
            this.clvRozliczenia.VScrollBarValue = 0;
            this.clvRozliczenia.SelectedItemsChanged += new System.EventHandler(this.clvRozliczenia_SelectedItemsChanged);
            this.clvRozliczenia.ColumnClick += new ContainerListViewEventHandler(this.clvRozliczenia_ColumnClick);
            this.clvRozliczenia.ZmianaStrony += new StronaEventHandler(this.clvRozliczenia_ZmianaStrony);
            this.clvRozliczenia.ItemExpanding += new ContainerListViewCancelEventHandler(this.clvRozliczenia_ItemExpanding);
            this.clvRozliczenia.ItemExpanded += new ContainerListViewEventHandler(this.clvRozliczenia_ItemExpanded);
            this.clvRozliczenia.ItemCollapsed += new ContainerListViewEventHandler(this.clvRozliczenia_ItemCollapsed);
            this.clvRozliczenia.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.clvRozliczenia_ItemDrag);
            this.clvRozliczenia.DoubleClick += new System.EventHandler(this.clvRozliczenia_DoubleClick);
            this.clvRozliczenia.KeyDown += new System.Windows.Forms.KeyEventHandler(this.clvRozliczenia_KeyDown);
            this.clvRozliczenia.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.clvRozliczenia_KeyPress);
            // 
            // kLinia4
            // 
            this.kLinia4.BackColor = System.Drawing.SystemColors.ControlDark;
            this.kLinia4.Location = new System.Drawing.Point(247, 7);
            this.kLinia4.Name = "kLinia4";
            this.kLinia4.Size = new System.Drawing.Size(1, 32);
            this.kLinia4.TabIndex = 18;
            this.kLinia4.TabStop = false;
            this.kLinia4.Text = "kLinia4";
            // 
            // chbPrzeterminowane
            // 
            this.chbPrzeterminowane.AutoSize = true;
            this.chbPrzeterminowane.Location = new System.Drawing.Point(879, 16);
            this.chbPrzeterminowane.Name = "chbPrzeterminowane";
            this.chbPrzeterminowane.Size = new System.Drawing.Size(131, 17);
            this.chbPrzeterminowane.TabIndex = 15;
            this.chbPrzeterminowane.Text = "tylko przeterminowane";
            this.chbPrzeterminowane.UseVisualStyleBackColor = true;
            this.chbPrzeterminowane.CheckedChanged += new System.EventHandler(this.chbPrzeterminowane_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.edNetto);
            this.panel1.Controls.Add(this.lbNetto);
            this.panel1.Controls.Add(this.edVat);
            this.panel1.Controls.Add(this.edWartoscWierzytelnosci);
            this.panel1.Controls.Add(this.lbVat);
            this.panel1.Controls.Add(this.lbDoSplaty);
            this.panel1.Controls.Add(this.lbNadplata);
            this.panel1.Controls.Add(this.edDoSplaty);
            this.panel1.Controls.Add(this.edNadplata);
            this.panel1.Controls.Add(this.edZaleglosc);
            this.panel1.Controls.Add(this.lbZalegl);
            this.panel1.Controls.Add(this.lbWartWierz);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 182);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1066, 34);
            this.panel1.TabIndex = 30;
            // 
            // edNetto
            // 
            this.edNetto.BackColor = System.Drawing.Color.LightGray;
            this.edNetto.ForeColor = System.Drawing.Color.Green;
            this.edNetto.Location = new System.Drawing.Point(633, 7);
            this.edNetto.Name = "edNetto";
            this.edNetto.ReadOnly = true;
            this.edNetto.Size = new System.Drawing.Size(75, 20);
            this.edNetto.TabIndex = 6;
            this.edNetto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbNetto
            // 
            this.lbNetto.AutoSize = true;
            this.lbNetto.Location = new System.Drawing.Point(521, 10);
            this.lbNetto.Name = "lbNetto";
            this.lbNetto.Size = new System.Drawing.Size(106, 13);
            this.lbNetto.TabIndex = 5;
            this.lbNetto.Text = "Podsumowanie netto";
            // 
            // edVat
            // 
            this.edVat.BackColor = System.Drawing.Color.LightGray;
            this.edVat.ForeColor = System.Drawing.Color.Green;
            this.edVat.Location = new System.Drawing.Point(440, 7);
            this.edVat.Name = "edVat";
            this.edVat.ReadOnly = true;
            this.edVat.Size = new System.Drawing.Size(75, 20);
            this.edVat.TabIndex = 4;
            this.edVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edWartoscWierzytelnosci
            // 
            this.edWartoscWierzytelnosci.BackColor = System.Drawing.Color.LightGray;
            this.edWartoscWierzytelnosci.ForeColor = System.Drawing.Color.Maroon;
            this.edWartoscWierzytelnosci.Location = new System.Drawing.Point(119, 7);
            this.edWartoscWierzytelnosci.Name = "edWartoscWierzytelnosci";
            this.edWartoscWierzytelnosci.ReadOnly = true;
            this.edWartoscWierzytelnosci.Size = new System.Drawing.Size(75, 20);
            this.edWartoscWierzytelnosci.TabIndex = 1;
            this.edWartoscWierzytelnosci.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbVat
            // 
            this.lbVat.AutoSize = true;
            this.lbVat.Location = new System.Drawing.Point(342, 10);
            this.lbVat.Name = "lbVat";
            this.lbVat.Size = new System.Drawing.Size(98, 13);
            this.lbVat.TabIndex = 3;
            this.lbVat.Text = "Podsumowanie Vat";
            // 
            // lbDoSplaty
            // 
            this.lbDoSplaty.AutoSize = true;
            this.lbDoSplaty.Location = new System.Drawing.Point(714, 10);
            this.lbDoSplaty.Name = "lbDoSplaty";
            this.lbDoSplaty.Size = new System.Drawing.Size(53, 13);
            this.lbDoSplaty.TabIndex = 2;
            this.lbDoSplaty.Text = "Do spłaty";
            // 
            // lbNadplata
            // 
            this.lbNadplata.AutoSize = true;
            this.lbNadplata.Location = new System.Drawing.Point(854, 10);
            this.lbNadplata.Name = "lbNadplata";
            this.lbNadplata.Size = new System.Drawing.Size(52, 13);
            this.lbNadplata.TabIndex = 2;
            this.lbNadplata.Text = "Nadpłata";
            // 
            // edDoSplaty
            // 
            this.edDoSplaty.BackColor = System.Drawing.Color.LightGray;
            this.edDoSplaty.ForeColor = System.Drawing.Color.Maroon;
            this.edDoSplaty.Location = new System.Drawing.Point(773, 7);
            this.edDoSplaty.Name = "edDoSplaty";
            this.edDoSplaty.ReadOnly = true;
            this.edDoSplaty.Size = new System.Drawing.Size(75, 20);
            this.edDoSplaty.TabIndex = 1;
            this.edDoSplaty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edNadplata
            // 
            this.edNadplata.BackColor = System.Drawing.Color.LightGray;
            this.edNadplata.ForeColor = System.Drawing.Color.Green;
            this.edNadplata.Location = new System.Drawing.Point(912, 7);
            this.edNadplata.Name = "edNadplata";
            this.edNadplata.ReadOnly = true;
            this.edNadplata.Size = new System.Drawing.Size(75, 20);
            this.edNadplata.TabIndex = 1;
            this.edNadplata.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // edZaleglosc
            // 
            this.edZaleglosc.BackColor = System.Drawing.Color.LightGray;
            this.edZaleglosc.ForeColor = System.Drawing.Color.Maroon;
            this.edZaleglosc.Location = new System.Drawing.Point(261, 7);
            this.edZaleglosc.Name = "edZaleglosc";
            this.edZaleglosc.ReadOnly = true;
            this.edZaleglosc.Size = new System.Drawing.Size(75, 20);
            this.edZaleglosc.TabIndex = 1;
            this.edZaleglosc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbZalegl
            // 
            this.lbZalegl.AutoSize = true;
            this.lbZalegl.Location = new System.Drawing.Point(200, 10);
            this.lbZalegl.Name = "lbZalegl";
            this.lbZalegl.Size = new System.Drawing.Size(55, 13);
            this.lbZalegl.TabIndex = 0;
            this.lbZalegl.Text = "Zaległość";
            // 
            // lbWartWierz
            // 
            this.lbWartWierz.AutoSize = true;
            this.lbWartWierz.Location = new System.Drawing.Point(-2, 10);
            this.lbWartWierz.Name = "lbWartWierz";
            this.lbWartWierz.Size = new System.Drawing.Size(115, 13);
            this.lbWartWierz.TabIndex = 0;
            this.lbWartWierz.Text = "Wartość wierzytelności";
            // 
            // toolStrip4
            // 
            this.toolStrip4.AutoSize = false;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtSplata,
            this.edWplaconaKwota,
            this.lbWplacono,
            this.tsBtPrzeniesNaListe,
            this.btUsun,
            this.btWyczysc,
            this.toolStripSeparator1,
            this.btZwrocNadplate,
            this.toolStripSeparator3,
            this.btDrukFormularz,
            this.tsbWezwanieDoZaplaty,
            this.toolStripSeparator4,
            this.btKopiujNumery});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(1066, 33);
            this.toolStrip4.TabIndex = 2;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // tsBtSplata
            // 
            this.tsBtSplata.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsBtSplata.AutoToolTip = false;
            this.tsBtSplata.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtSplata.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btSplataKwoty,
            this.btSplataListy});
            this.tsBtSplata.Image = ((System.Drawing.Image)(resources.GetObject("tsBtSplata.Image")));
            this.tsBtSplata.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtSplata.Name = "tsBtSplata";
            this.tsBtSplata.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tsBtSplata.Size = new System.Drawing.Size(29, 30);
            this.tsBtSplata.Text = "Spłata";
            this.tsBtSplata.Click += new System.EventHandler(this.tsBtSplata_Click);
            // 
            // btSplataKwoty
            // 
            this.btSplataKwoty.Name = "btSplataKwoty";
            this.btSplataKwoty.Size = new System.Drawing.Size(206, 22);
            this.btSplataKwoty.Text = "Spłata z wpłaconej kwoty";
            this.btSplataKwoty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSplataKwoty.Click += new System.EventHandler(this.btSplataKwoty_Click);
            // 
            // btSplataListy
            // 
            this.btSplataListy.Name = "btSplataListy";
            this.btSplataListy.Size = new System.Drawing.Size(206, 22);
            this.btSplataListy.Text = "Spłata listy";
            this.btSplataListy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSplataListy.Click += new System.EventHandler(this.btSplataListy_Click);
            // 
            // edWplaconaKwota
            // 
            this.edWplaconaKwota.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.edWplaconaKwota.AutoSize = false;
            this.edWplaconaKwota.BackColor = System.Drawing.SystemColors.Control;
            this.edWplaconaKwota.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edWplaconaKwota.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.edWplaconaKwota.Margin = new System.Windows.Forms.Padding(1, 0, 2, 0);
            this.edWplaconaKwota.Name = "edWplaconaKwota";
            this.edWplaconaKwota.Size = new System.Drawing.Size(150, 23);
            this.edWplaconaKwota.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbWplacono
            // 
            this.lbWplacono.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lbWplacono.Name = "lbWplacono";
            this.lbWplacono.Size = new System.Drawing.Size(95, 30);
            this.lbWplacono.Text = "Wpłacona kwota";
            // 
            // tsBtPrzeniesNaListe
            // 
            this.tsBtPrzeniesNaListe.AutoToolTip = false;
            this.tsBtPrzeniesNaListe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtPrzeniesNaListe.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btZaznaczone,
            this.btPrzeterminowane,
            this.btWszystkie,
            this.btZwloka});
            this.tsBtPrzeniesNaListe.Image = ((System.Drawing.Image)(resources.GetObject("tsBtPrzeniesNaListe.Image")));
            this.tsBtPrzeniesNaListe.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsBtPrzeniesNaListe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtPrzeniesNaListe.Name = "tsBtPrzeniesNaListe";
            this.tsBtPrzeniesNaListe.Size = new System.Drawing.Size(34, 30);
            // 
            // btZaznaczone
            // 
            this.btZaznaczone.Name = "btZaznaczone";
            this.btZaznaczone.Size = new System.Drawing.Size(239, 22);
            this.btZaznaczone.Text = "Przenies zaznaczone";
            this.btZaznaczone.Click += new System.EventHandler(this.btZaznaczone_Click);
            // 
            // btPrzeterminowane
            // 
            this.btPrzeterminowane.Name = "btPrzeterminowane";
            this.btPrzeterminowane.Size = new System.Drawing.Size(239, 22);
            this.btPrzeterminowane.Text = "Przenies przeterminowane";
            this.btPrzeterminowane.Click += new System.EventHandler(this.btPrzeterminowane_Click);
            // 
            // btWszystkie
            // 
            this.btWszystkie.Name = "btWszystkie";
            this.btWszystkie.Size = new System.Drawing.Size(239, 22);
            this.btWszystkie.Text = "Przenies wszystkie";
            this.btWszystkie.Click += new System.EventHandler(this.btWszystkie_Click);
            // 
            // btZwloka
            // 
            this.btZwloka.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsedZwlokaIle});
            this.btZwloka.Name = "btZwloka";
            this.btZwloka.Size = new System.Drawing.Size(239, 22);
            this.btZwloka.Text = "Przenies gdy zwłoka więkasz od";
            // 
            // tsedZwlokaIle
            // 
            this.tsedZwlokaIle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tsedZwlokaIle.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tsedZwlokaIle.Name = "tsedZwlokaIle";
            this.tsedZwlokaIle.Size = new System.Drawing.Size(100, 23);
            this.tsedZwlokaIle.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tsedZwlokaIle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsedZwlokaIle_KeyDown);
            // 
            // btUsun
            // 
            this.btUsun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btUsun.Image = ((System.Drawing.Image)(resources.GetObject("btUsun.Image")));
            this.btUsun.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btUsun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btUsun.Name = "btUsun";
            this.btUsun.Size = new System.Drawing.Size(30, 30);
            this.btUsun.Text = "Usuń pozycję";
            this.btUsun.Click += new System.EventHandler(this.btUsun_Click);
            // 
            // btWyczysc
            // 
            this.btWyczysc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btWyczysc.Image = ((System.Drawing.Image)(resources.GetObject("btWyczysc.Image")));
            this.btWyczysc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btWyczysc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btWyczysc.Name = "btWyczysc";
            this.btWyczysc.Size = new System.Drawing.Size(25, 30);
            this.btWyczysc.Text = "Wyczyść liste";
            this.btWyczysc.Click += new System.EventHandler(this.btWyczysc_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 33);
            // 
            // btZwrocNadplate
            // 
            this.btZwrocNadplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btZwrocNadplate.Image = ((System.Drawing.Image)(resources.GetObject("btZwrocNadplate.Image")));
            this.btZwrocNadplate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btZwrocNadplate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btZwrocNadplate.Name = "btZwrocNadplate";
            this.btZwrocNadplate.Size = new System.Drawing.Size(30, 30);
            this.btZwrocNadplate.Text = "Wypłać nadpłatę";
            this.btZwrocNadplate.Click += new System.EventHandler(this.btZwrocNadplate_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 33);
            // 
            // btDrukFormularz
            // 
            this.btDrukFormularz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btDrukFormularz.Image = ((System.Drawing.Image)(resources.GetObject("btDrukFormularz.Image")));
            this.btDrukFormularz.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btDrukFormularz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btDrukFormularz.Name = "btDrukFormularz";
            this.btDrukFormularz.Size = new System.Drawing.Size(30, 30);
            this.btDrukFormularz.Text = "Wydrukuj polecenie wpłaty/przelewu";
            this.btDrukFormularz.Click += new System.EventHandler(this.btDrukFormularz_Click);
            // 
            // tsbWezwanieDoZaplaty
            // 
            this.tsbWezwanieDoZaplaty.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbWezwanieDoZaplaty.Image = ((System.Drawing.Image)(resources.GetObject("tsbWezwanieDoZaplaty.Image")));
            this.tsbWezwanieDoZaplaty.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbWezwanieDoZaplaty.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbWezwanieDoZaplaty.Name = "tsbWezwanieDoZaplaty";
            this.tsbWezwanieDoZaplaty.Size = new System.Drawing.Size(30, 30);
            this.tsbWezwanieDoZaplaty.Text = "Wezwanie do zapłaty";
            this.tsbWezwanieDoZaplaty.Click += new System.EventHandler(this.tsbWezwanieDoZaplaty_Click);
            // 
            // clvRozliczeniaSplata
            // 
            this.clvRozliczeniaSplata.AllowDrop = true;
            this.clvRozliczeniaSplata.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.clvRozliczeniaSplata.BackColorAlternating = System.Drawing.Color.AliceBlue;
            this.clvRozliczeniaSplata.DefaultItemHeight = 20;
            this.clvRozliczeniaSplata.FilterStronicowanieObslugaWewnetrzna = false;
            this.clvRozliczeniaSplata.FilterTextBox = null;
            this.clvRozliczeniaSplata.GridLineColor = System.Drawing.Color.Silver;
            this.clvRozliczeniaSplata.GridLines = GridLines.Both;
            this.clvRozliczeniaSplata.InactiveColors = false;
            this.clvRozliczeniaSplata.Location = new System.Drawing.Point(3, 37);
            this.clvRozliczeniaSplata.Name = "clvRozliczeniaSplata";
            this.clvRozliczeniaSplata.RozmiarStrony = 50;
            this.clvRozliczeniaSplata.Size = new System.Drawing.Size(1060, 142);
            this.clvRozliczeniaSplata.TabIndex = 0;
            this.clvRozliczeniaSplata.ToolTipNaCalejKolumnie = false;
            this.clvRozliczeniaSplata.VScrollBarValue = 0;
            this.clvRozliczeniaSplata.SelectedItemsChanged += new System.EventHandler(this.clvRozliczeniaSplata_SelectedItemsChanged);
            this.clvRozliczeniaSplata.ColumnClick += new ContainerListViewEventHandler(this.clvRozliczeniaSplata_ColumnClick);
            this.clvRozliczeniaSplata.DragDrop += new System.Windows.Forms.DragEventHandler(this.clvRozliczeniaSplata_DragDrop);
            this.clvRozliczeniaSplata.DragOver += new System.Windows.Forms.DragEventHandler(this.clvRozliczeniaSplata_DragOver);
            // 
            // pageZobowiazania
            // 
            this.pageZobowiazania.Location = new System.Drawing.Point(4, 22);
            this.pageZobowiazania.Name = "pageZobowiazania";
            this.pageZobowiazania.Padding = new System.Windows.Forms.Padding(3);
            this.pageZobowiazania.Size = new System.Drawing.Size(1079, 597);
            this.pageZobowiazania.TabIndex = 1;
            this.pageZobowiazania.Text = "Zobowiązania";
            this.pageZobowiazania.UseVisualStyleBackColor = true;
            // 
            // pagePolCard
            // 
            this.pagePolCard.Location = new System.Drawing.Point(4, 22);
            this.pagePolCard.Name = "pagePolCard";
            this.pagePolCard.Padding = new System.Windows.Forms.Padding(3);
            this.pagePolCard.Size = new System.Drawing.Size(1079, 597);
            this.pagePolCard.TabIndex = 2;
            this.pagePolCard.Text = "Karty płatnicze";
            this.pagePolCard.UseVisualStyleBackColor = true;
            // 
            // pageKaucje
            // 
            this.pageKaucje.Location = new System.Drawing.Point(4, 22);
            this.pageKaucje.Name = "pageKaucje";
            this.pageKaucje.Padding = new System.Windows.Forms.Padding(3);
            this.pageKaucje.Size = new System.Drawing.Size(1079, 597);
            this.pageKaucje.TabIndex = 3;
            this.pageKaucje.Text = "Kaucje";
            this.pageKaucje.UseVisualStyleBackColor = true;
            // 
            // pagePobranie
            // 
            this.pagePobranie.Location = new System.Drawing.Point(4, 22);
            this.pagePobranie.Name = "pagePobranie";
            this.pagePobranie.Padding = new System.Windows.Forms.Padding(3);
            this.pagePobranie.Size = new System.Drawing.Size(1079, 597);
            this.pagePobranie.TabIndex = 4;
            this.pagePobranie.Text = "Płatnik pośredni";
            this.pagePobranie.UseVisualStyleBackColor = true;
            // 
            // cmiPozycje
            // 
            this.cmiPozycje.Name = "cmiPozycje";
            this.cmiPozycje.Size = new System.Drawing.Size(227, 22);
            this.cmiPozycje.Text = "PokazPozycjeNaDokumencie";
            this.cmiPozycje.Click += new System.EventHandler(this.cmiPozycje_Click);
            // 
            // btZamknij
            // 
            this.btZamknij.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btZamknij.Location = new System.Drawing.Point(1022, 663);
            this.btZamknij.Name = "btZamknij";
            this.btZamknij.Size = new System.Drawing.Size(75, 23);
            this.btZamknij.TabIndex = 9;
            this.btZamknij.Text = "Zamknij";
            this.btZamknij.UseVisualStyleBackColor = true;
            this.btZamknij.Click += new System.EventHandler(this.btZamknij_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btKontrahent,
            this.toolStripSeparator2,
            this.btSplata,
            this.btUsunSplate,
            this.btKontekstFilii});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1107, 33);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btKontrahent
            // 
            this.btKontrahent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btKontrahent.Image = ((System.Drawing.Image)(resources.GetObject("btKontrahent.Image")));
            this.btKontrahent.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btKontrahent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btKontrahent.Name = "btKontrahent";
            this.btKontrahent.Size = new System.Drawing.Size(26, 30);
            this.btKontrahent.Text = "Wybór kontrahenta";
            this.btKontrahent.Click += new System.EventHandler(this.btKontrahent_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 33);
            // 
            // btSplata
            // 
            this.btSplata.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btSplata.Image = ((System.Drawing.Image)(resources.GetObject("btSplata.Image")));
            this.btSplata.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btSplata.Name = "btSplata";
            this.btSplata.Size = new System.Drawing.Size(23, 30);
            this.btSplata.ToolTipText = "Spłata";
            this.btSplata.Click += new System.EventHandler(this.btSplata_Click);
            // 
            // btUsunSplate
            // 
            this.btUsunSplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btUsunSplate.Image = ((System.Drawing.Image)(resources.GetObject("btUsunSplate.Image")));
            this.btUsunSplate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btUsunSplate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btUsunSplate.Name = "btUsunSplate";
            this.btUsunSplate.Size = new System.Drawing.Size(30, 30);
            this.btUsunSplate.Text = "Usuń spłatę";
            this.btUsunSplate.Click += new System.EventHandler(this.btUsunSplate_Click);
            // 
            // btKontekstFilii
            // 
            this.btKontekstFilii.CheckOnClick = true;
            this.btKontekstFilii.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btKontekstFilii.Image = ((System.Drawing.Image)(resources.GetObject("btKontekstFilii.Image")));
            this.btKontekstFilii.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btKontekstFilii.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btKontekstFilii.Name = "btKontekstFilii";
            this.btKontekstFilii.Size = new System.Drawing.Size(30, 30);
            this.btKontekstFilii.Text = "Widoczność wszystkich filii";
            this.btKontekstFilii.Click += new System.EventHandler(this.btKontekstFilii_Click);
            // 
            // cmPosrednik
            // 
            this.cmPosrednik.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiPozycje,
            this.cmiNumerPrzewozowy});
            this.cmPosrednik.Name = "cmPosrednik";
            this.cmPosrednik.Size = new System.Drawing.Size(228, 48);
            // 
            // cmiNumerPrzewozowy
            // 
            this.cmiNumerPrzewozowy.Name = "cmiNumerPrzewozowy";
            this.cmiNumerPrzewozowy.Size = new System.Drawing.Size(227, 22);
            this.cmiNumerPrzewozowy.Text = "numer";
            this.cmiNumerPrzewozowy.Click += new System.EventHandler(this.cmiNumerPrzewozowy_Click);
            // 
            // timKlawisz
            // 
            this.timKlawisz.Interval = 200;
            this.timKlawisz.Tick += new System.EventHandler(this.timKlawisz_Tick);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 33);
            // 
            // btKopiujNumery
            // 
            this.btKopiujNumery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btKopiujNumery.Image = ((System.Drawing.Image)(resources.GetObject("btKopiujNumery.Image")));
            this.btKopiujNumery.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btKopiujNumery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btKopiujNumery.Name = "btKopiujNumery";
            this.btKopiujNumery.Size = new System.Drawing.Size(24, 30);
            this.btKopiujNumery.Text = "toolStripButton1";
            this.btKopiujNumery.ToolTipText = "Kopiuj numery faktur";
            this.btKopiujNumery.Click += new System.EventHandler(this.btKopiujNumery_Click);
            // 
            // FmRozliczenia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1107, 691);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btZamknij);
            this.Controls.Add(this.tcRozliczenia);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FmRozliczenia";
            this.Text = "Form1";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FmRozliczenia_FormClosed);
            this.Shown += new System.EventHandler(this.FmRozliczenia_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FmRozliczenia_KeyDown);
            this.tcRozliczenia.ResumeLayout(false);
            this.pageWierzytelnosci.ResumeLayout(false);
            this.splCWierzytelnosci.Panel1.ResumeLayout(false);
            this.splCWierzytelnosci.Panel1.PerformLayout();
            this.splCWierzytelnosci.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splCWierzytelnosci)).EndInit();
            this.splCWierzytelnosci.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.cmPosrednik.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
