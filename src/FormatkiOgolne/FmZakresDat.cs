/*
 * A fixed dialog for picking two dates. The start and end values are set at construction, and the
 * caller reads them back after ShowDialog. OK and Cancel close it through DialogResult, with Enter
 * and Esc mapped by AcceptButton and CancelButton. The parameterless constructor opens both
 * pickers on today's date.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelroTro.Ogolne;

namespace SelroTro.FormatkiOgolne
{
    /// <summary>
    /// Wybór zakresu dat (od - do).
    /// </summary>
    public class FmZakresDat : Form
    {
        private readonly DateTimePicker edDataOd = new DateTimePicker { Name = "edDataOd", Format = DateTimePickerFormat.Short, Location = new Point(40, 10), Width = 120 };
        private readonly DateTimePicker edDataDo = new DateTimePicker { Name = "edDataDo", Format = DateTimePickerFormat.Short, Location = new Point(40, 40), Width = 120 };

        /// <summary>
        /// DateTime.Today has no time part, so by default both returned values are midnight of the
        /// current day.
        /// </summary>
        public FmZakresDat() : this(DateTime.Today, DateTime.Today)
        {
        }

        public FmZakresDat(DateTime od, DateTime @do)
        {
            Text = "Zakres dat";
            ClientSize = new Size(250, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Button btOk = new Button { Name = "btOk", Text = "OK", Location = new Point(80, 75), DialogResult = DialogResult.OK };
            Button btAnuluj = new Button { Name = "btAnuluj", Text = ProfiResource.Anuluj, Location = new Point(165, 75), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Od", Location = new Point(8, 14), AutoSize = true }, edDataOd,
                                              new Label { Text = "Do", Location = new Point(8, 44), AutoSize = true }, edDataDo, btOk, btAnuluj });
            AcceptButton = btOk;
            CancelButton = btAnuluj;
            // The pickers are filled only after they are added to Controls. A value outside the
            // picker's MinDate and MaxDate range raises ArgumentOutOfRangeException here.
            edDataOd.Value = od;
            edDataDo.Value = @do;
        }

        /// <summary>
        /// Returns the picker's Value, which keeps any time-of-day that was passed to the
        /// constructor. The Short format only hides it.
        /// </summary>
        public DateTime ZwrocDateOd() { return edDataOd.Value; }

        public DateTime ZwrocDateDo() { return edDataDo.Value; }
    }
}
