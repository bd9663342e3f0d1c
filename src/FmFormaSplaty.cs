/*
 * Lets the user pick a payment method and repayment date for a document, and hands the choice back
 * through the Zwroc methods after the dialog closes. The constructor filters the methods from
 * SposobPlatnosci by the user's rights, by an amount limit on cash and card methods, and by the
 * two flags passed in, then binds what is left to the combo box by key. The date picker is
 * unlocked only for non-cash methods and only with the SSD right, and this is rechecked whenever
 * the user commits a new selection.
 */
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelroTro.Rozliczenia
{
    public partial class FmFormaSplaty : Form
    {
        public FmFormaSplaty(bool polcard, bool jest_dk, int nrSposobuPlatnosciZDokumentu, decimal wartoscDokumentu)
        {
            InitializeComponent();
            if (!CLAkcja.SprawdzPrawo("SSD"))
            {
                edData.Enabled = false;
            }
            Dictionary<int, CLSposobPlatnosci> sposobyPlatnosci = SposobPlatnosci.ZwrocSposobPlatnosci();
            bool prawoPolcard = CLAkcja.SprawdzPrawo("RSP");
            bool prawoGotowka = CLAkcja.SprawdzPrawo("RSK");
            bool prawoKarta = CLAkcja.SprawdzPrawo("RSC");

            bool karta_gotowka = polcard || jest_dk;
            Dictionary<int, string> displayValues = new Dictionary<int, string>();
            foreach (KeyValuePair<int, CLSposobPlatnosci> kp in sposobyPlatnosci)
            {
                // Cash and card methods pass only while the amount block is off or the document
                // fits the limit: with the block on and a limit of 1000, a 1500 document loses
                // them and an 800 one keeps them.
                if ((kp.Value.Gotowka != 'T' && kp.Value.KartaPlatnicza != 'T') || !(CLOgolne.BlokadaSplatyKartaGotowka && (CLOgolne.BlokadaSplatyKwota < wartoscDokumentu)))
                {
                    // Each method is checked against one right, cash first, so a method flagged as
                    // both cash and card needs the cash right.
                    if (kp.Value.Gotowka == 'T')
                    {
                        if (!prawoGotowka) continue;
                    }
                    else if (kp.Value.KartaPlatnicza == 'T')
                    {
                        if (!prawoKarta) continue;
                    }
                    else
                    {
                        if (!prawoPolcard) continue;
                    }
                    // When either flag passed in is set, cash and card methods are dropped even if
                    // the user holds their rights.
                    if (!karta_gotowka || (kp.Value.KartaPlatnicza != 'T' && kp.Value.Gotowka != 'T')) displayValues.Add(kp.Key, kp.Value.Nazwa);
                }
            }
            btWybierz.Enabled = true;
            if (displayValues.Count == 0)
            {
                // The placeholder keeps the list from being empty, and the disabled button stops
                // it from being confirmed.
                displayValues[-1] = "Brak";
                btWybierz.Enabled = false;
            }
            cbSposobPlatnosciFA.DataSource = new BindingSource(displayValues, null);
            cbSposobPlatnosciFA.DisplayMember = "Value";
            cbSposobPlatnosciFA.ValueMember = "Key";
            // The document's method is preselected only if it survived the filters; otherwise the
            // first entry stays selected.
            if (nrSposobuPlatnosciZDokumentu > 0 && displayValues.ContainsKey(nrSposobuPlatnosciZDokumentu)) cbSposobPlatnosciFA.SelectedValue = nrSposobuPlatnosciZDokumentu;
            // The date lock follows the method shown at the start, as it does after a user's choice.
            if (btWybierz.Enabled) UstawEdycjeDaty();
        }

        public CLRozliczenia.RodzajSplaty ZwrocRodzajSplaty()
        {
            CLSposobPlatnosci sposobPlatnosci = SposobPlatnosci.ZwrocSposobPlatnosci()[(int)cbSposobPlatnosciFA.SelectedValue];
            // Card is tested before cash, so a method flagged as both is reported as a card
            // payment; anything else counts as PolCard.
            if (sposobPlatnosci.KartaPlatnicza == 'T') return CLRozliczenia.RodzajSplaty.KartaPlatnicza;
            if (sposobPlatnosci.Gotowka == 'T') return CLRozliczenia.RodzajSplaty.Gotowka;
            else return CLRozliczenia.RodzajSplaty.PolCard;
        }

        public bool ZwrocAktualizacjaKasy()
        {
            return SposobPlatnosci.ZwrocSposobPlatnosci()[(int)cbSposobPlatnosciFA.SelectedValue].AktualizacjaKasy == 'T';
        }

        public int ZwrocNrSposobuPlatnosci()
        {
            return ((int)cbSposobPlatnosciFA.SelectedValue);
        }

        /// <summary>
        /// A locked picker yields the current moment rather than whatever date it shows.
        /// </summary>
        public DateTime ZwrocDateSplaty()
        {
            if (edData.Enabled)
                return edData.Value;
            else
                return DateTime.Now;
        }

        private void btAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btWybierz_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// KeyPreview lets the form see these keys first. PerformClick does nothing while the
        /// button is disabled, so Enter cannot confirm the placeholder, while Escape calls the
        /// cancel handler directly and setting DialogResult closes the modal dialog.
        /// </summary>
        private void FmFormaSplaty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                btAnuluj_Click(null, null);
            }
            if (e.KeyCode == Keys.Return)
            {
                btWybierz.PerformClick();
            }
        }

        private void UstawEdycjeDaty()
        {
            if (SposobPlatnosci.ZwrocSposobPlatnosci()[(int)cbSposobPlatnosciFA.SelectedValue].Gotowka == 'T')
            {
                edData.Enabled = false;
                return;
            }
            // Without the right the picker stays locked, as the constructor left it, even after
            // switching away from a cash method.
            if (CLAkcja.SprawdzPrawo("SSD"))
            {
                edData.Enabled = true;
            }
        }

        private void cbSposobPlatnosciFA_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UstawEdycjeDaty();
        }
    }
}
