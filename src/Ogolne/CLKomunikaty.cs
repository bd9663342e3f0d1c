/*
 * Shows modal message boxes for errors, information and yes/no questions, each either with a given
 * text or with one looked up by number in the teksty table.
 */
using System;
using System.Windows.Forms;

namespace SelroTro.Ogolne
{
    public class CLKomunikaty
    {
        public string ZwrocTekst(int nr)
        {
            // For a missing number, Skalar returns null and Convert.ToString turns it into an
            // empty string, so an empty box is shown.
            return Convert.ToString(CLBaza.Skalar("SELECT tekst FROM teksty WHERE nr = @p0", nr));
        }

        public void Blad(int nr) { Blad(ZwrocTekst(nr)); }

        public void Blad(string tekst)
        {
            MessageBox.Show(tekst, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void Informacja(int nr) { Informacja(ZwrocTekst(nr)); }

        public void Informacja(string tekst)
        {
            MessageBox.Show(tekst, "Informacja", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public DialogResult Pytanie(int nr) { return Pytanie(ZwrocTekst(nr)); }

        public DialogResult Pytanie(string tekst)
        {
            return MessageBox.Show(tekst, "Pytanie", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public void BrakUprawnien()
        {
            Blad("Brak uprawnień do wykonania tej operacji.");
        }
    }
}
