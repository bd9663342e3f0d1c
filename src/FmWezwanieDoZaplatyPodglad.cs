/*
 * Builds and shows a local report for a payment demand. The constructor stores the documents, the
 * contractor and the demand kind. The Load handler then calls PrzeladujDane and RefreshReport in
 * that order. PrzeladujDane replaces the designer's data sources with three filled lists: one
 * company row, one contractor row and the document rows. It also sets two report parameters, the
 * amount in words and the demand title, so the report renders with complete data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelroTro.ObiektyDanych;
using SelroTro.ObiektyDanych.DanePodmiotuGosp;
using SelroTro.Ogolne;
using Microsoft.Reporting.WinForms;

namespace SelroTro.Rozliczenia
{
    public partial class FmWezwanieDoZaplatyPodglad : Form
    {
        private List<WezwanieDoZaplatyDokument> _pozycje;
        private CLKontrahent _wybranyKontrahent;
        private FormaWezwania _rodzajWezwania;
        private CLKomunikaty _teksty;
        

        public FmWezwanieDoZaplatyPodglad(List<WezwanieDoZaplatyDokument> pozycje, CLKontrahent kontrahent, FormaWezwania rodzajWezwania)
        {
            InitializeComponent();
            _pozycje = pozycje;
            _wybranyKontrahent = kontrahent;
            _rodzajWezwania = rodzajWezwania;
            _teksty = new CLKomunikaty();
            this.UstawTeksty();
        }

        /// <summary>
        /// Load runs once before the form is first shown. The data sources and parameters must be
        /// in place before RefreshReport renders.
        /// </summary>
        private void FmWezwanieDoZaplatyPodglad_Load(object sender, EventArgs e)
        {
            PrzeladujDane();
            this.rvrPodglad.RefreshReport();
        }

        private void UstawTeksty()
        {
            this.Text = _teksty.ZwrocTekst(2146);
            btZamknij.Text = _teksty.ZwrocTekst(109);
        }

        private void PrzeladujDane()
        {
            DanePodmiotuGospodarczego daneFirmy = new DanePodmiotuGospodarczego();
            IDanePodmiotu<DanePodmiotuGospodarczego> danePodmiotuGosp = daneFirmy.ZwrocDaneOPodmiocieGosp();

            // The annotation kind code comes from the demand type. Each annotation's text becomes
            // one footer line, in the order the dictionary enumerates them.
            Dictionary<int, CLAdnotacja> adnotacje = Adnotacje.ZwrocAdnotacjeRodzaj(_rodzajWezwania == FormaWezwania.PrzedprocesoweWezwanieDoZaplaty ? "PPW" : "POZ");
            StringBuilder stopka = new StringBuilder();
            foreach (KeyValuePair<int, CLAdnotacja> adnotacja in adnotacje)
            {
                stopka.Append(adnotacja.Value.Tekst);
                stopka.AppendLine();
            }

            // A blank fax is sent as a single space, never as empty or null. TrimEnd strips
            // trailing whitespace, which drops the line break after the last note.
            var firmaDane = new List<WezwanieDoZaplatyFirma>
            {
                new WezwanieDoZaplatyFirma
                {
                    Bank = danePodmiotuGosp.InformacjeKsięgowe.Bank,
                    KodPocztowy = danePodmiotuGosp.Adres.Kod,
                    Miejscowosc = danePodmiotuGosp.Adres.Miasto,
                    Nazwa = danePodmiotuGosp.DanePodstawowe.Nazwa,
                    Nip = danePodmiotuGosp.DanePodstawowe.Nip,
                    NrRachunkuBankowego = danePodmiotuGosp.InformacjeKsięgowe.NumerKontaBankowego,
                    Telefon = danePodmiotuGosp.Kontakt.NumerTelefonu,
                    Ulica = danePodmiotuGosp.Adres.Ulica,
                    DataSporzadzenia = DateTime.Now.ToShortDateString(),
                    Email = danePodmiotuGosp.Kontakt.AdresEmail,
                    Fax = string.IsNullOrWhiteSpace(danePodmiotuGosp.Kontakt.Fax) ? " " : danePodmiotuGosp.Kontakt.Fax,
                    Stopka = stopka.ToString().TrimEnd()
                }
            };

            string nazwaWaluty = Waluty.ZwrocNazwyWalut()[_wybranyKontrahent.Nr_waluty];
            var kontrahentDane = new List<WezwanieDoZaplatyKontrahent>(){ new WezwanieDoZaplatyKontrahent() { 
                    KodPocztowy = _wybranyKontrahent.Kod,
                    Miejscowosc = _wybranyKontrahent.Miejscowosc,
                    Nip = _wybranyKontrahent.Nip,
                    Skrot = _wybranyKontrahent.Nazwa,
                    Ulica = _wybranyKontrahent.Ulica_nr,
                    Waluta = nazwaWaluty
                }
            };

            // The designer already added three sources with these names, bound to empty
            // BindingSources. Clearing first keeps each name from being registered twice.
            rvrPodglad.LocalReport.DataSources.Clear();

            // These names must match the dataset names in the report definition. A mismatch leaves
            // that report section without data.
            ReportDataSource ds = new ReportDataSource("dsKontrahent", kontrahentDane);
            rvrPodglad.LocalReport.DataSources.Add(ds);

            ds = new ReportDataSource("dsFirma", firmaDane);
            rvrPodglad.LocalReport.DataSources.Add(ds);

            ds = new ReportDataSource("dsDokument", _pozycje);
            rvrPodglad.LocalReport.DataSources.Add(ds);

            string slownie = ZwrocWartoscSlownie();
            rvrPodglad.LocalReport.SetParameters(new ReportParameter("SlownieWartosc", slownie));

            // These are the same message ids as the radio button labels, so the printed title
            // matches the option the user picked.
            string rodzajWezwania = _rodzajWezwania == FormaWezwania.PrzedprocesoweWezwanieDoZaplaty ? _teksty.ZwrocTekst(2143) : _teksty.ZwrocTekst(2144);
            rvrPodglad.LocalReport.SetParameters(new ReportParameter("RodzajWezwania", rodzajWezwania));
        }

        private string ZwrocWartoscSlownie()
        {
            // The overdue amounts of all rows are summed. For example, 120.50 and 79.50 give
            // 200.00, and an empty list gives 0. The currency name comes from the contractor's
            // currency number, as in PrzeladujDane.
            decimal kwotaZalegla = _pozycje.Sum(pozycja => pozycja.KwotaZalegla);
            string nazwaWaluty = Waluty.ZwrocNazwyWalut()[_wybranyKontrahent.Nr_waluty];

            return CLWartoscSlownie.WartoscSlownie(kwotaZalegla, nazwaWaluty);
        }

        private void btZamknij_Click(object sender, EventArgs e)
        {
            // The caller disposes this form after ShowDialog returns.
            this.Close();
        }
    }
}
