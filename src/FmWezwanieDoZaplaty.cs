/*
 * Lets the user choose between two kinds of payment demand and opens a modal report preview for
 * the documents and contractor passed in by the caller. The form only forwards this data and never
 * changes it. Generuj opens the preview without closing this dialog, so the user can generate
 * again. Anuluj leaves through its Cancel result and the CancelButton setting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelroTro.ObiektyDanych;
using SelroTro.Ogolne;

namespace SelroTro.Rozliczenia
{
    public partial class FmWezwanieDoZaplaty : Form
    {
        private CLKomunikaty _teksty;
        private List<WezwanieDoZaplatyDokument> _pozycje;
        private CLKontrahent _wybranyKontrahent;

        public FmWezwanieDoZaplaty(List<WezwanieDoZaplatyDokument> pozycjeWybrane, CLKontrahent kontrahent)
        {
            InitializeComponent();
            _teksty = new CLKomunikaty();
            _pozycje = pozycjeWybrane;
            _wybranyKontrahent = kontrahent;
            UstawTeksty();
        }

        /// <summary>
        /// The message ids 2143 and 2144 are read again by the preview to fill its RodzajWezwania
        /// parameter, so the report uses the same wording as these radio labels.
        /// </summary>
        private void UstawTeksty()
        {
            btGeneruj.Text = _teksty.ZwrocTekst(1602);
            btAnuluj.Text = SelroTro.Ogolne.ProfiResource.Anuluj;
            rbPrzedprocesowe.Text = _teksty.ZwrocTekst(2143);
            rbPrzypomnienie.Text = _teksty.ZwrocTekst(2144);
            this.Text = _teksty.ZwrocTekst(2145);
        }

        private void btGeneruj_Click(object sender, EventArgs e)
        {
            // The reminder option starts checked, so the pre-trial demand is chosen only when its
            // button is selected.
            FormaWezwania formaWezwania = rbPrzedprocesowe.Checked ? FormaWezwania.PrzedprocesoweWezwanieDoZaplaty : FormaWezwania.PrzypomnienieOZadluzeniu;

            FmWezwanieDoZaplatyPodglad form = new FmWezwanieDoZaplatyPodglad(_pozycje, _wybranyKontrahent, formaWezwania);
            form.ShowDialog();
            // A form closed after ShowDialog is hidden, not disposed, so it is released here once
            // the preview returns.
            form.Dispose();
        }
    }
}
