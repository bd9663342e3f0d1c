/*
 * Shows a dialog that previews or prints a payment or transfer form for an amount between a branch
 * and a counterparty. The constructor only stores its arguments; Load fills the labels and creates
 * the FormularzPrzelew object that the settings, preview and print handlers use, so those handlers
 * rely on Load having run first. The radio buttons switch which account labels are visible. The
 * preview and print handlers copy the title, names and account numbers onto the form object,
 * picking payer and payee from the card name passed in.
 */
using System;
using System.Windows.Forms;
using SelroTro.ObiektyDanych;

namespace SelroTro.Rozliczenia
{
    public partial class FmDrukFormularza : Form
    {
        private CLFilia fiFilia;
        private CLKontrahent kKontr;
        /// <summary>
        /// Formatted with the current culture and shown as-is, so 123.45m appears as "123,45 PLN"
        /// under a Polish culture; dKwota keeps the exact value for the printout.
        /// </summary>
        private String sKwota;
        private decimal dKwota;
        private String sNazwaKarty;
        private String WplataPrzelew;
        private FormularzPrzelew Formularz;

        public FmDrukFormularza(CLFilia Filia, CLKontrahent Kontrahent, decimal Kwota, String NazwaKarty)
        {
            InitializeComponent();
            fiFilia = Filia;
            kKontr = Kontrahent;
            sKwota = Kwota.ToString();
            dKwota = Kwota;
            sNazwaKarty = NazwaKarty;
        }

        private void FmDrukFormularza_Load(object sender, EventArgs e)
        {
            rbPrzelew.Visible = true;
            rbPrzelew.Checked = true;
            rbGotowka.Checked = false;
            WplataPrzelew = "P";
            // Any other card name matches neither branch, so the cash option keeps its designer
            // visibility and the title gets no suffix, while the print handlers treat it like
            // obligations.
            if (sNazwaKarty == "pageWierzytelnosci")
            {
                rbGotowka.Visible = true;
                Text = Text + " - wierzytelności";
            }
            else if (sNazwaKarty == "pageZobowiazania")
            {
                // Hiding cash leaves transfer as the only choice for obligations, which matches
                // the print handlers always using "P" outside the receivables card.
                rbGotowka.Visible = false;
                Text = Text + " - zobowiązania";
            }
            labKwota.Text = sKwota + " PLN";
            // Filia and Kontrahent are read here, so both must be non-null by the time the form
            // loads.
            labNazwaFilii.Text = fiFilia.Nazwa;
            labNrRachFilii.Text = fiFilia.Rachunek;
            labNazwaKontr.Text = kKontr.Nazwa;
            labNrRachKontr.Text = kKontr.NumerKonta;
            // One form object is created per dialog and kept, so printer settings changed through
            // Ustawienia carry over to later previews and prints.
            Formularz = new FormularzPrzelew();
            Formularz.dKwota = dKwota;
            gbParamWydruku.Text = "Parametry wydruku na " + Formularz.sNazwaDrukarki;
        }

        private void butAnuluj_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void rbPrzelew_CheckedChanged(object sender, EventArgs e)
        {
            WplataPrzelew = "P";
            labNrRachFilii.Visible = true;
            labNrRachKontr.Visible = true;
            labTekstNrRachFilii.Visible = true;
            labTekstNrRachKontr.Visible = true;
        }

        /// <summary>
        /// Hides the counterparty's account, which the cash branch of the print handlers does not
        /// copy as the payer's account.
        /// </summary>
        private void rbGotowka_CheckedChanged(object sender, EventArgs e)
        {
            WplataPrzelew = "W";
            labNrRachFilii.Visible = true;
            labNrRachKontr.Visible = false;
            labTekstNrRachFilii.Visible = true;
            labTekstNrRachKontr.Visible = false;
        }

        private void butUstawienia_Click(object sender, EventArgs e)
        {
            Formularz.UstawieniaDrukarki();
            gbParamWydruku.Text = "Parametry wydruku na " + Formularz.sNazwaDrukarki;
        }

        private void butPodglad_Click(object sender, EventArgs e)
        {
            Formularz.sTytulem = tbTytulem.Text;
            // For receivables the counterparty pays the branch; for any other card the branch pays
            // the counterparty.
            if (sNazwaKarty == "pageWierzytelnosci")
            {
                Formularz.sNazwaNadawcy = labNazwaKontr.Text;
                Formularz.sNazwaOdbiorcy = labNazwaFilii.Text;
                Formularz.sNrRachunkuOdbiorcy = labNrRachFilii.Text;
                if (rbGotowka.Checked) Formularz.sWplataPrzelew = "W";
                else
                {
                    Formularz.sWplataPrzelew = "P";
                    Formularz.sNrRachunkuNadawcy = labNrRachKontr.Text;
                }
            }
            else
            {
                Formularz.sNazwaNadawcy = labNazwaFilii.Text;
                Formularz.sNrRachunkuNadawcy = labNrRachFilii.Text;
                Formularz.sNazwaOdbiorcy = labNazwaKontr.Text;
                Formularz.sNrRachunkuOdbiorcy = labNrRachKontr.Text;
                Formularz.sWplataPrzelew = "P";
            }
            Formularz.PodgladWydruku();
        }

        private void tbTytulem_TextChanged(object sender, EventArgs e)
        {
            // Assigning Text raises this handler again, but the length is then 54 and it stops; a
            // 60-character paste keeps only its first 54 characters.
            if (tbTytulem.Text.Length > 54) tbTytulem.Text = tbTytulem.Text.Remove(54);
        }

        private void butDrukuj_Click(object sender, EventArgs e)
        {
            // Uses the same field mapping as the preview, so the printout matches what was
            // previewed.
            Formularz.sTytulem = tbTytulem.Text;
            if (sNazwaKarty == "pageWierzytelnosci")
            {
                Formularz.sNazwaNadawcy = labNazwaKontr.Text;
                Formularz.sNazwaOdbiorcy = labNazwaFilii.Text;
                Formularz.sNrRachunkuOdbiorcy = labNrRachFilii.Text;
                if (rbGotowka.Checked) Formularz.sWplataPrzelew = "W";
                else
                {
                    Formularz.sWplataPrzelew = "P";
                    Formularz.sNrRachunkuNadawcy = labNrRachKontr.Text;
                }
            }
            else
            {
                Formularz.sNazwaNadawcy = labNazwaFilii.Text;
                Formularz.sNrRachunkuNadawcy = labNrRachFilii.Text;
                Formularz.sNazwaOdbiorcy = labNazwaKontr.Text;
                Formularz.sNrRachunkuOdbiorcy = labNrRachKontr.Text;
                Formularz.sWplataPrzelew = "P";
            }
            Formularz.Drukuj();
        }
    }
}
