/*
 * Draws a payment form (transfer order "P" or cash deposit "W") as two stacked copies on one page,
 * and sends it to a printer or to a preview window. The caller fills the public fields, directly
 * or through the eight-argument constructor, and they are read only when a page is rendered.
 * Printing or previewing raises PrintPage, whose handler passes the fields to
 * DrukujPoleceniePrzelewu; that method shifts the origin and calls DrukujPrzelew once per copy.
 * DrukujPrzelew draws the frame, bands, cell grid and labels, then checks the data and writes it
 * one character per cell. PodgladWydruku and Drukuj both dispose the PrintDocument when they
 * finish.
 */
using System;
using SelroTro.Ogolne;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;

namespace SelroTro.Rozliczenia
{
    /// <summary>
    /// One instance holds one PrintDocument and the data for one form; the same data goes on both
    /// copies.
    /// </summary>
    public class FormularzPrzelew
    {
        /// <summary>
        /// Created in each constructor with PrintPage wired to Wydruk_PrintPage, so any Print or
        /// preview call on it redraws the form from the current field values.
        /// </summary>
        private PrintDocument pdWydruk;
        // Under Mono the letters of names and titles are drawn unclipped: the top of an accented capital
        // reaches above its 21-unit cell there and was cut off. Elsewhere the default format (null) stays.
        private static readonly StringFormat FormatLitery = Type.GetType("Mono.Runtime") != null ? new StringFormat(StringFormatFlags.NoClip) : null;
        
        /// <summary>
        /// The data fields are public and are read at PrintPage time, so changes made after
        /// construction still reach the next preview or print.
        /// </summary>
        public string sNazwaOdbiorcy = "";
        public string sNrRachunkuOdbiorcy = "";
        /// <summary>
        /// Written through decimal.ToString(), so both the decimal separator and the scale come
        /// from the value and the current culture: 1234.5m gives "1234.5", and 1234.50m gives
        /// "1234.50" (or "1234,50" under a culture that uses a comma).
        /// </summary>
        public decimal dKwota = 0.0m;
        public string sNazwaNadawcy = "";
        public string sNrRachunkuNadawcy = "";
        public string sTytulem = "";
        /// <summary>
        /// Only "W" and "P" are acted on. With any other value the side header, the X mark, the
        /// amount in words and the sender account row are all left out.
        /// </summary>
        public string sWplataPrzelew = "";
        /// <summary>
        /// Holds the printer name the form will use. The constructors and UstawieniaDrukarki set
        /// it; assigning it directly does not change pdWydruk.
        /// </summary>
        public string sNazwaDrukarki = "";


        /// <summary>
        /// Leaves every data field empty, so a page printed from this state has the grid and labels
        /// but no data.
        /// </summary>
        public FormularzPrzelew()
        {
            pdWydruk = new PrintDocument();
            pdWydruk.PrintPage += new PrintPageEventHandler(this.Wydruk_PrintPage);
            // GetDefaultPrinterSettings returns null when no installed printer reports itself as
            // the default.
            pdWydruk.PrinterSettings = this.GetDefaultPrinterSettings();
            sNazwaDrukarki = pdWydruk.PrinterSettings.PrinterName;
        }

        /// <summary>
        /// The sender account comes before the sender name here, the reverse of the field order, so
        /// callers must pass the arguments in this order. An empty NazwaDrukarki keeps the default
        /// printer and records its name. When default settings exist, NazwaDrukarki must not be
        /// null, because its Length is read.
        /// </summary>
        public FormularzPrzelew(string NazwaOdbiorcy, string NrRachunkuOdbiorcy, decimal Kwota, string NrRachunkuNadawcy, string NazwaNadawcy, string Tytulem, string WplataPrzelew, string NazwaDrukarki)
        {
            sNazwaOdbiorcy = NazwaOdbiorcy;
            sNrRachunkuOdbiorcy = NrRachunkuOdbiorcy;
            dKwota  = Kwota;
            sNazwaNadawcy = NazwaNadawcy;
            sNrRachunkuNadawcy = NrRachunkuNadawcy;
            sTytulem = Tytulem;
            sWplataPrzelew = WplataPrzelew;
            sNazwaDrukarki = NazwaDrukarki;

            pdWydruk = new PrintDocument();
            pdWydruk.PrintPage += new PrintPageEventHandler(this.Wydruk_PrintPage);
            pdWydruk.PrinterSettings = this.GetDefaultPrinterSettings();

            // The printer name is set or read back only when a default printer was found.
            // Otherwise the supplied name is stored but not applied.
            if (pdWydruk.PrinterSettings != null)
            {
                if (sNazwaDrukarki.Length > 0)
                    pdWydruk.PrinterSettings.PrinterName = sNazwaDrukarki;
                else
                    sNazwaDrukarki = pdWydruk.PrinterSettings.PrinterName;
            }
        }

        /// <summary>
        /// Reuses one PrinterSettings object while it walks the installed printers, pointing it at
        /// each in turn until IsDefaultPrinter is true. That object, now aimed at the default
        /// printer, is returned; it returns null when no printer is installed or none is the
        /// default.
        /// </summary>
        private PrinterSettings GetDefaultPrinterSettings()
        {
            PrinterSettings MyPrinterSettings = new PrinterSettings();
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                MyPrinterSettings.PrinterName = printer;
                if (MyPrinterSettings.IsDefaultPrinter)
                {
                    return MyPrinterSettings;
                }
            }
            return null;
        }

        //Wywoływana z modułu wydruków w celu wyboru drukarki
        public void UstawieniaDrukarki()
        {
            // On OK, the dialog's own settings object replaces the document's, and the name is
            // copied for callers. On Cancel both stay as they were.
            PrintDialog MyPrintDialog = new PrintDialog();
            if (MyPrintDialog.ShowDialog() == DialogResult.OK)
            {
                sNazwaDrukarki = MyPrintDialog.PrinterSettings.PrinterName;
                pdWydruk.PrinterSettings = MyPrintDialog.PrinterSettings;
            }
        }

        /// <summary>
        /// The modal preview renders the page by raising PrintPage on pdWydruk, so the same drawing
        /// and checks run as for a real print. A failed check shows its message box while the
        /// preview is built.
        /// </summary>
        public void PodgladWydruku()
        {
            pdWydruk.DocumentName = "Wydruk formularza";
            // Mono's preview leaves its own PrintController on the document; Drukuj needs the one from before.
            PrintController kontroler = pdWydruk.PrintController;
            PrintPreviewDialog ppPreviewDlg = new PrintPreviewDialog();
            ppPreviewDlg.Document = this.pdWydruk;
            ppPreviewDlg.Name = "Podgląd wydruku formularza";
            ppPreviewDlg.ShowDialog();
            ppPreviewDlg.Dispose();
            // Restored before Dispose, so the saved controller is back on the document when
            // preview returns.
            pdWydruk.PrintController = kontroler;
            pdWydruk.Dispose();
        }

        /// <summary>
        /// Printing errors such as an unreachable printer are caught and shown in a message box,
        /// not passed to the caller. Data check failures do not throw: they show their own message
        /// and cancel the page.
        /// </summary>
        public void Drukuj()
        {
            pdWydruk.DocumentName = "Wydruk formularza";
            try
            {
                pdWydruk.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            pdWydruk.Dispose();
        }


        //Tu najważniejsze: musi powstać element wydruku
        private void Wydruk_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs PPEArgs)
        {
            // Under Mono, libgdiplus drops text drawn into a layout rectangle on a printer surface,
            // so there the page is drawn on a 300 dpi bitmap, as the preview draws it, and printed.
            Graphics graf = PPEArgs.Graphics;
            // Stays null off Mono, and the check after drawing uses that to decide whether a
            // bitmap has to be copied to the printer.
            Bitmap strona = null;
            if (Type.GetType("Mono.Runtime") != null)
            {
                // PageBounds is in hundredths of an inch, so three pixels per unit gives 300
                // pixels per inch. An A4 page of 827 by 1169 units gives a 2481 by 3507 bitmap.
                strona = new Bitmap(PPEArgs.PageBounds.Width * 3, PPEArgs.PageBounds.Height * 3);
                // At 100 dpi a point-sized font comes out at the same size in page units as on a
                // printer surface, whose display unit is 1/100 inch. A 14-point font is about 19.4
                // units high in both paths.
                strona.SetResolution(100, 100);
                graf = Graphics.FromImage(strona);
                // A new bitmap starts transparent. Clearing it makes the parts the form does not
                // paint come out white when the bitmap is drawn onto the page.
                graf.Clear(Color.White);
                // The form's coordinates are given in hundredths of an inch; this scale maps each
                // unit to three bitmap pixels.
                graf.ScaleTransform(3, 3);
            }

            // The whole form is drawn on a single page. A form that fails its checks cancels the print;
            // Mono still sends the page, and it stays blank.
            PPEArgs.Cancel = !DrukujPoleceniePrzelewu(graf, 
                                    sNazwaOdbiorcy, 
                                    sNrRachunkuOdbiorcy, 
                                    dKwota, 
                                    sNrRachunkuNadawcy, 
                                    sNazwaNadawcy, 
                                    sTytulem, 
                                    sWplataPrzelew);
            // Only the Mono path has a bitmap. DrawImage into PageBounds scales it back down by
            // three, so the printed page matches the layout drawn directly elsewhere.
            if (strona != null)
            {
                if (!PPEArgs.Cancel) PPEArgs.Graphics.DrawImage(strona, PPEArgs.PageBounds);
                // Disposes only the Graphics made from the bitmap; PPEArgs.Graphics belongs to the
                // print system and is left alone.
                graf.Dispose();
                strona.Dispose();
            }

            // The form always fits on one page, so printing stops after this page.
            PPEArgs.HasMorePages = false;
        }

        
        //Właściwa procedura formowania wydruku - wiele odwołań do funkcji graficznych
        //bez komentarzy - i dobrze!
        private bool DrukujPoleceniePrzelewu(
            Graphics Graf, 
            string NazwaOdbiorcy, 
            string NrRachunkuOdb, 
            decimal Kwota, 
            string NrRachunkuZlec, 
            string NazwaZlec, 
            string Tytulem, 
            string WplataPrzelew)
        {
            
            // Starts true and is replaced by the result of the first copy.
            bool Gotowe = true;

            // Transforms add up, so the first copy starts 30 units down and the second 530 units
            // down. Each copy is 457 units tall, so the copies cover 30–487 and 530–987, with 43
            // units between them.
            Graf.TranslateTransform(0, 30);
            // "1" and "2" choose the label on the right edge of each copy; the data on both copies
            // is the same.
            Gotowe = DrukujPrzelew(Graf, NazwaOdbiorcy, NrRachunkuOdb, Kwota, NrRachunkuZlec, NazwaZlec, Tytulem, "1", WplataPrzelew);
            Graf.TranslateTransform(0, 500);
            // When the first copy fails its checks, the second is not drawn and its message is not
            // shown again.
            if (Gotowe) Gotowe = DrukujPrzelew(Graf, NazwaOdbiorcy, NrRachunkuOdb, Kwota, NrRachunkuZlec, NazwaZlec, Tytulem, "2", WplataPrzelew);
            // False if either copy failed a check. The handler turns that into a cancelled page.
            return Gotowe;
        }


        //Tworzenie okna przelewu
        private bool DrukujPrzelew(
            Graphics Graf, 
            string NazwaOdbiorcy, 
            string NrRachunkuOdb, 
            decimal Kwota, 
            string NrRachunkuZlec, 
            string NazwaZlec, 
            string Tytulem, 
            string NrFormularza, 
            string WplataPrzelew)
        {
            bool Gotowe = true;
            SolidBrush Pedz1 = new SolidBrush(System.Drawing.Color.White);
            // A pen of width 0 draws the dashed outline one device pixel wide, whatever the scale.
            Graf.FillRectangle(Pedz1, 60, 0, 648, 457);
            Pen Linia1 = new Pen(System.Drawing.Color.FromArgb(-10519681), 0);
            Linia1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            Graf.DrawRectangle(Linia1, 60, 0, 648, 457);
            Pedz1.Dispose();
            Linia1.Dispose();


            Pen Linia2 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            // 26 dividers at steps of 21.63 split the 584-unit width starting at x 92 into 27
            // cells, since 27 × 21.63 = 584.01. The dividers run the full height; the bands drawn
            // later cover them, so they show only in the white character rows.
            for (int i = 1; i < 27; i++)
                Graf.DrawLine(Linia2, 92 + i * 21.63f, 8, 92 + i * 21.63f, 371);
            Linia2.Dispose();


            // The "W" and "P" blocks differ only in their text. A white strip is painted first,
            // then the label is drawn vertically on the left edge.
            if (WplataPrzelew == "W")
            {
                SolidBrush Pedz2 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
                Rectangle Prostokat2 = new Rectangle(69, 150, 16, 260);
                SolidBrush Pedz1122 = new SolidBrush(System.Drawing.Color.White);
                Graf.FillRectangle(Pedz1122, 69, 96, 12, 222);

                StringFormat VStrFormat = new StringFormat(StringFormatFlags.DirectionVertical | StringFormatFlags.DirectionRightToLeft);
                Font dFont1 = new Font("Tahoma", 12, FontStyle.Regular, GraphicsUnit.Pixel, 238);
                Graf.DrawString("Wpłata gotówkowa", dFont1, 
                    Pedz2, Prostokat2, VStrFormat);
                dFont1.Dispose();

                
                Pedz1122.Dispose();
                Pedz2.Dispose();
                VStrFormat.Dispose();
            }

            if (WplataPrzelew == "P")
            {
                SolidBrush Pedz2 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
                Rectangle Prostokat2 = new Rectangle(69, 150, 16, 260);
                SolidBrush Pedz1122 = new SolidBrush(System.Drawing.Color.White);
                Graf.FillRectangle(Pedz1122, 69, 96, 12, 222);

                StringFormat VStrFormat = new StringFormat(StringFormatFlags.DirectionVertical | StringFormatFlags.DirectionRightToLeft);
                Font dFont1 = new Font("Tahoma", 12, FontStyle.Regular, GraphicsUnit.Pixel, 238);
                Graf.DrawString("Polecenie przelewu", dFont1, 
                    Pedz2, Prostokat2, VStrFormat);
                dFont1.Dispose();

                
                Pedz1122.Dispose();
                Pedz2.Dispose();
                VStrFormat.Dispose();
            }

            

            SolidBrush Pedz3 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle Prostokat3 = new Rectangle(680, 100, 19, 239);
            SolidBrush Pedz2222 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz2222, 683, 66, 19, 239);

            StringFormat VStrFormat2 = new StringFormat(StringFormatFlags.DirectionVertical | StringFormatFlags.DirectionRightToLeft);
            Font dFont2 = new Font("Tahoma", 12, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            // Any value other than "1" picks the second label. Its leading spaces push the shorter
            // text further along the vertical strip.
            if (NrFormularza == "1")
                Graf.DrawString("odcinek dla instytucji przyjmującej zlecenie", dFont2, Pedz3, Prostokat3, VStrFormat2);
            else
                Graf.DrawString("        odcinek dla zleceniodawcy", dFont2, Pedz3, Prostokat3, VStrFormat2);
            dFont2.Dispose();

            Pedz2222.Dispose();
            Pedz3.Dispose();
            VStrFormat2.Dispose();






            // The filled bands mark the gaps between character rows: 38–52, 75–88, 112–125,
            // 149–162, 185–199, 222–236, 259–273, 296–309 and 333–339. The white rows between them
            // (16, 53, 89, 126, 163, 200, 237, 274, 310) line up with the cell arrays built
            // further down.
            SolidBrush Pedz4 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz4, 92, 333, 584, 6);
            Pen Linia4 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia4, 92, 333, 584, 6);
            Pedz4.Dispose();
            Linia4.Dispose();


            SolidBrush Pedz5 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            // Bottom strip under the last title row; the fee boxes and the signature area are cut
            // into it later.
            Graf.FillRectangle(Pedz5, 92, 339, 584, 32);
            Pen Linia5 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawRectangle(Linia5, 92, 339, 584, 32);
            Pedz5.Dispose();
            Linia5.Dispose();


            SolidBrush Pedz6 = new SolidBrush(System.Drawing.Color.White);
            // A fee box split by three dividers; the middle divider is drawn thicker than the
            // others.
            Graf.FillRectangle(Pedz6, 395, 403, 86, 24);
            Pen Linia6 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawRectangle(Linia6, 395, 403, 86, 24);
            Pedz6.Dispose();
            Linia6.Dispose();

            Pen Linia666 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawLine(Linia666, 417, 403, 417, 427);
            Linia666.Dispose();

            Pen Linia667 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia667, 438, 403, 438, 427);
            Linia667.Dispose();

            Pen Linia668 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawLine(Linia668, 460, 403, 460, 427);
            Linia668.Dispose();

            SolidBrush Pedz666 = new SolidBrush(System.Drawing.Color.White);
            // A white box at the right end of the bottom strip, with no label of its own.
            Graf.FillRectangle(Pedz666, 633, 339, 43, 28);
            Pen Linia669 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawRectangle(Linia669, 633, 339, 43, 28);
            Pedz666.Dispose();
            Linia669.Dispose();


            SolidBrush Pedz7 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz7, 92, 8, 584, 7);
            Pen Linia7 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia7, 92, 8, 584, 7);
            Pedz7.Dispose();
            Linia7.Dispose();


            SolidBrush Pedz8 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz8, 92, 38, 584, 14);
            Pen Linia8 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia8, 92, 38, 584, 14);
            Pedz8.Dispose();
            Linia8.Dispose();


            SolidBrush Pedz9 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz9, 92, 75, 565, 13);
            Pen Linia9 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia9, 92, 75, 565, 13);
            Pedz9.Dispose();
            Linia9.Dispose();


            SolidBrush Pedz10 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz10, 655, 75, 21, 50);
            Pen Linia10 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia10, 655, 75, 21, 50);
            Pedz10.Dispose();
            Linia10.Dispose();


            SolidBrush Pedz11 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz11, 92, 112, 324, 50);
            Pen Linia11 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia11, 92, 112, 324, 50);
            Pedz11.Dispose();
            Linia11.Dispose();


            SolidBrush Pedz12 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz12, 416, 112, 260, 13);
            Pen Linia12 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia12, 416, 112, 260, 13);
            Pedz12.Dispose();
            Linia12.Dispose();


            SolidBrush Pedz13 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz13, 416, 149, 260, 13);
            Pen Linia13 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia13, 416, 149, 260, 13);
            Pedz13.Dispose();
            Linia13.Dispose();


            SolidBrush Pedz14 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz14, 655, 149, 21, 50);
            Pen Linia14 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia14, 655, 149, 21, 50);
            Pedz14.Dispose();
            Linia14.Dispose();


            SolidBrush Pedz15 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz15, 92, 185, 584, 14);
            Pen Linia15 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia15, 92, 185, 584, 14);
            Pedz15.Dispose();
            Linia15.Dispose();


            SolidBrush Pedz16 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz16, 92, 222, 584, 14);
            Pen Linia16 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia16, 92, 222, 584, 14);
            Pedz16.Dispose();
            Linia16.Dispose();


            SolidBrush Pedz17 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz17, 92, 259, 584, 14);
            Pen Linia17 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia17, 92, 259, 584, 14);
            Pedz17.Dispose();
            Linia17.Dispose();


            SolidBrush Pedz18 = new SolidBrush(System.Drawing.Color.FromArgb(-604225));
            Graf.FillRectangle(Pedz18, 92, 296, 584, 13);
            Pen Linia18 = new Pen(System.Drawing.Color.FromArgb(-604225), 2);
            Graf.DrawRectangle(Linia18, 92, 296, 584, 13);
            Pedz18.Dispose();
            Linia18.Dispose();


            Pen Linia19 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            // Frames the recipient account row and the band above it, with a thick outline.
            Graf.DrawRectangle(Linia19, 93, 79, 562, 33);
            Linia19.Dispose();


            Pen Linia20 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            // Frames the amount row (126–147) and the band above it, which holds the "kwota"
            // label.
            Graf.DrawRectangle(Linia20, 416, 112, 259, 37);
            Linia20.Dispose();


            Pen Linia21 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            // The account separators sit at 92 + n × 21.63 for n = 2, 6, 10, 14, 18 and 22. That
            // splits 26 digits into one group of 2 followed by six groups of 4; for example 92 + 6
            // × 21.63 = 221.78. They cover only the lower part of the row, from y 97 to 112.
            Graf.DrawLine(Linia21, 135.26f, 97, 135.26f, 112);
            Linia21.Dispose();


            Pen Linia22 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia22, 221.78f, 97, 221.78f, 112);
            Linia22.Dispose();


            Pen Linia23 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia23, 308.3f, 97, 308.3f, 112);
            Linia23.Dispose();


            Pen Linia24 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia24, 394.81998f, 97, 394.81998f, 112);
            Linia24.Dispose();


            Pen Linia25 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia25, 481.34f, 97, 481.34f, 112);
            Linia25.Dispose();


            Pen Linia26 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia26, 567.86f, 97, 567.86f, 112);
            Linia26.Dispose();


            Pen Linia27 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            // The same separators again, on the lower part of the sender account row (163–184).
            Graf.DrawLine(Linia27, 135.26f, 170, 135.26f, 184);
            Linia27.Dispose();


            Pen Linia28 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia28, 221.78f, 170, 221.78f, 184);
            Linia28.Dispose();


            Pen Linia29 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia29, 308.3f, 170, 308.3f, 184);
            Linia29.Dispose();


            Pen Linia30 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia30, 394.81998f, 170, 394.81998f, 184);
            Linia30.Dispose();


            Pen Linia31 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia31, 481.34f, 170, 481.34f, 184);
            Linia31.Dispose();


            Pen Linia32 = new Pen(System.Drawing.Color.FromArgb(-2679037), 4);
            Graf.DrawLine(Linia32, 567.86f, 170, 567.86f, 184);
            Linia32.Dispose();


            SolidBrush Pedz19 = new SolidBrush(System.Drawing.Color.White);
            // Two boxes for the "W" and "P" marks. The cross drawn later covers one of them.
            Graf.FillRectangle(Pedz19, 262, 128, 21, 20);
            Pen Linia33 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawRectangle(Linia33, 262, 128, 21, 20);
            Pedz19.Dispose();
            Linia33.Dispose();


            SolidBrush Pedz20 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz20, 286, 128, 21, 20);
            Pen Linia34 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawRectangle(Linia34, 286, 128, 21, 20);
            Pedz20.Dispose();
            Linia34.Dispose();


            SolidBrush Pedz21 = new SolidBrush(System.Drawing.Color.White);
            // The 65-wide box is split at 350 and 372 into three parts, which take the letters P,
            // L and N drawn further down.
            Graf.FillRectangle(Pedz21, 329, 126, 65, 23);
            Pen Linia35 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawRectangle(Linia35, 329, 126, 65, 23);
            Pedz21.Dispose();
            Linia35.Dispose();

            Pen Linia36 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawLine(Linia36, 372, 125, 372, 149);
            Linia36.Dispose();

            Pen Linia37 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawLine(Linia37, 350, 125, 350, 149);
            Linia37.Dispose();


            Pen Linia38 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            // The outer frame is redrawn after the bands so that the border stays on top of them.
            Graf.DrawRectangle(Linia38, 92, 8, 584, 363);
            Linia38.Dispose();


            SolidBrush Pedz22 = new SolidBrush(System.Drawing.Color.White);
            // A white area for the signature. Its caption is drawn near its bottom edge later.
            Graf.FillRectangle(Pedz22, 92, 344, 297, 103);
            Pen Linia39 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawRectangle(Linia39, 92, 344, 297, 103);
            Pedz22.Dispose();
            Linia39.Dispose();


            SolidBrush Pedz23 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz23, 487, 344, 103, 103);
            Pen Linia40 = new Pen(System.Drawing.Color.FromArgb(-2679037), 2);
            Graf.DrawRectangle(Linia40, 487, 344, 103, 103);
            Pedz23.Dispose();
            Linia40.Dispose();


            SolidBrush Pedz24 = new SolidBrush(System.Drawing.Color.White);
            // A square with a dotted circle inside it. The circle's pen also has width 0, so it is
            // one device pixel wide.
            Graf.FillEllipse(Pedz24, 506, 363, 65, 65);
            Pen Linia41 = new Pen(System.Drawing.Color.FromArgb(-2679037), 0);
            Linia41.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            Graf.DrawEllipse(Linia41, 506, 363, 65, 65);
            Pedz24.Dispose();
            Linia41.Dispose();

/////////////////////////////////////////  X  /////////////////////////////////////////
            SolidBrush Pis1 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            // Each label below gets a white patch the size of its layout rectangle, so the text
            // sits on white even where it overlaps a band. These 8-pixel labels use the default
            // StringFormat, not FormatLitery.
            Rectangle dTrAdres = new Rectangle(96, 6, 60, 12);
            
            SolidBrush Pedz25 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz25, 96, 6, 60, 12);

            Font dFont3 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("nazwa odbiorcy", dFont3, Pis1, dTrAdres);
            dFont3.Dispose();
            Pedz25.Dispose();
            Pis1.Dispose();


            SolidBrush Pis2 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres2 = new Rectangle(96, 41, 73, 12);


            SolidBrush Pedz26 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz26, 96, 41, 73, 12);

            Font dFont4 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("nazwa odbiorcy cd.", dFont4, Pis2, dTrAdres2);
            dFont4.Dispose();
            Pedz26.Dispose();
            Pis2.Dispose();


            SolidBrush Pis3 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres3 = new Rectangle(96, 81, 82, 10);


            SolidBrush Pedz27 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz27, 96, 81, 82, 10);

            Font dFont5 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("nr rachunku odbiorcy", dFont5, Pis3, dTrAdres3);
            dFont5.Dispose();
            Pedz27.Dispose();
            Pis3.Dispose();


            SolidBrush Pis4 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres4 = new Rectangle(332, 114, 39, 14);


            SolidBrush Pedz28 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz28, 332, 114, 39, 14);

            Font dFont6 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("waluta", dFont6, Pis4, dTrAdres4);
            dFont6.Dispose();
            Pedz28.Dispose();
            Pis4.Dispose();


            SolidBrush Pis5 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres5 = new Rectangle(420, 114, 26, 12);


            SolidBrush Pedz29 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz29, 420, 114, 26, 12);

            Font dFont7 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("kwota", dFont7, Pis5, dTrAdres5);
            dFont7.Dispose();
            Pedz29.Dispose();
            Pis5.Dispose();


            // The label for the row at 163 depends on the mode: amount in words for "W", sender
            // account for "P".
            if (WplataPrzelew == "W")
            {
                SolidBrush Pis6 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
                Rectangle dTrAdres6 = new Rectangle(96, 153, 140, 12);


                SolidBrush Pedz30 = new SolidBrush(System.Drawing.Color.White);
                Graf.FillRectangle(Pedz30, 96, 153, 140, 12);

                Font dFont8 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
                Graf.DrawString("kwota słownie (wpłata gotówkowa)", dFont8, Pis6, dTrAdres6);
                dFont8.Dispose();
                Pedz30.Dispose();
                Pis6.Dispose();
            }

            if (WplataPrzelew == "P")
            {
                SolidBrush Pis7 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
                Rectangle dTrAdres7 = new Rectangle(96, 153, 180, 12);


                SolidBrush Pedz31 = new SolidBrush(System.Drawing.Color.White);
                Graf.FillRectangle(Pedz31, 96, 153, 180, 12);

                Font dFont9 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
                Graf.DrawString("nr rachunku zleceniodawcy (polecenie przelewu)", dFont9, Pis7, dTrAdres7);
                dFont9.Dispose();
                Pedz31.Dispose();
                Pis7.Dispose();
            }

            SolidBrush Pis8 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres8 = new Rectangle(96, 188, 81, 12);


            SolidBrush Pedz32 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz32, 96, 188, 81, 12);

            Font dFont10 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("nazwa zleceniodawcy", dFont10, Pis8, dTrAdres8);
            dFont10.Dispose();
            Pedz32.Dispose();
            Pis8.Dispose();


            SolidBrush Pis9 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres9 = new Rectangle(96, 225, 94, 12);


            SolidBrush Pedz33 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz33, 96, 225, 94, 12);

            Font dFont11 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("nazwa zleceniodawcy cd.", dFont11, Pis9, dTrAdres9);
            dFont11.Dispose();
            Pedz33.Dispose();
            Pis9.Dispose();


            SolidBrush Pis10 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres10 = new Rectangle(96, 262, 42, 12);


            SolidBrush Pedz34 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz34, 96, 262, 42, 12);

            Font dFont12 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("tytułem", dFont12, Pis10, dTrAdres10);
            dFont12.Dispose();
            Pedz34.Dispose();
            Pis10.Dispose();


            SolidBrush Pis11 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres11 = new Rectangle(96, 299, 58, 12);


            SolidBrush Pedz35 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz35, 96, 299, 58, 12);

            Font dFont13 = new Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("tytułem cd.", dFont13, Pis11, dTrAdres11);
            dFont13.Dispose();
            Pedz35.Dispose();
            Pis11.Dispose();


            SolidBrush Pis12 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres12 = new Rectangle(162, 422, 166, 14);


            SolidBrush Pedz36 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz36, 162, 422, 166, 14);

            Font dFont14 = new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("pieczęć, data i podpis(y) zleceniodawcy", dFont14, Pis12, dTrAdres12);
            dFont14.Dispose();
            Pedz36.Dispose();
            Pis12.Dispose();


            SolidBrush Pis13 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres13 = new Rectangle(395, 383, 32, 14);


            SolidBrush Pedz37 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz37, 395, 383, 32, 14);

            Font dFont15 = new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("Opłata", dFont15, Pis13, dTrAdres13);
            dFont15.Dispose();
            Pedz37.Dispose();
            Pis13.Dispose();

            SolidBrush Pis14 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres14 = new Rectangle(263, 129, 18, 18);


            SolidBrush Pedz38 = new SolidBrush(System.Drawing.Color.White);
            // The white patch is 16 by 16, inside the 18 by 18 text rectangle and inside the box
            // outline drawn earlier.
            Graf.FillRectangle(Pedz38, 263, 129, 16, 16);

            Font dFont16 = new Font("Tahoma", 14, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("W", dFont16, Pis14, dTrAdres14);
            dFont16.Dispose();
            Pedz38.Dispose();
            Pis14.Dispose();

            SolidBrush Pis15 = new SolidBrush(System.Drawing.Color.FromArgb(-2679037));
            Rectangle dTrAdres15 = new Rectangle(290, 129, 18, 18);


            SolidBrush Pedz39 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz39, 290, 129, 16, 16);

            Font dFont17 = new Font("Tahoma", 14, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("P", dFont17, Pis15, dTrAdres15);
            dFont17.Dispose();
            Pedz39.Dispose();
            Pis15.Dispose();

            // The currency letters use a different ARGB value and a larger font than the labels,
            // and go into the three parts of the box at 329.
            SolidBrush Pis16 = new SolidBrush(System.Drawing.Color.FromArgb(-14607076));
            Rectangle dTrAdres16 = new Rectangle(332, 126, 19, 22);


            SolidBrush Pedz40 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz40, 330, 128, 19, 20);

            Font dFont18 = new Font("Tahoma", 18, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("P", dFont18, Pis16, dTrAdres16);
            dFont18.Dispose();
            Pedz40.Dispose();
            Pis16.Dispose();

            SolidBrush Pis17 = new SolidBrush(System.Drawing.Color.FromArgb(-14607076));
            Rectangle dTrAdres17 = new Rectangle(353, 126, 19, 22);


            SolidBrush Pedz41 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz41, 351, 128, 19, 20);

            Font dFont19 = new Font("Tahoma", 18, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("L", dFont19, Pis17, dTrAdres17);
            dFont19.Dispose();
            Pedz41.Dispose();
            Pis17.Dispose();

            SolidBrush Pis18 = new SolidBrush(System.Drawing.Color.FromArgb(-14607076));
            Rectangle dTrAdres18 = new Rectangle(373, 126, 19, 22);


            SolidBrush Pedz42 = new SolidBrush(System.Drawing.Color.White);
            Graf.FillRectangle(Pedz42, 373, 128, 19, 20);

            Font dFont20 = new Font("Tahoma", 18, FontStyle.Regular, GraphicsUnit.Pixel, 238);
            Graf.DrawString("N", dFont20, Pis18, dTrAdres18);
            dFont20.Dispose();
            Pedz42.Dispose();
            Pis18.Dispose();

            // For "P" the half-transparent cross covers the box labelled "W"; for "W" it covers
            // the box labelled "P".
            if (WplataPrzelew == "P")
            {
                Pen Linia42 = new Pen(System.Drawing.Color.FromArgb(128, System.Drawing.Color.Black), 6);
                Graf.DrawLine(Linia42, 262, 128, 283, 148);
                Graf.DrawLine(Linia42, 283, 128, 262, 148);
                Linia42.Dispose();
            }

            if (WplataPrzelew == "W")
            {
                Pen Linia42 = new Pen(System.Drawing.Color.FromArgb(128, System.Drawing.Color.Black), 6);
                Graf.DrawLine(Linia42, 286, 128, 307, 148);
                Graf.DrawLine(Linia42, 307, 128, 286, 148);
                Linia42.Dispose();
            }

            // Two rows of 27 cells for the recipient name. Index 27 and above wraps to the second
            // row: index 29 lands at x = 92 + 2 × 21.63 = 135.26, y = 53.
            RectangleF[] oRambloki1 = new RectangleF[54];
            float fOdstep1 = 21.63f;
            for (int i = 0; i < 54; i++)
            {
                if (i < 27)
                    oRambloki1[i] = new RectangleF(92 + i * fOdstep1, 16, fOdstep1, 21);
                else
                    oRambloki1[i] = new RectangleF(92 + (i - 27) * fOdstep1, 53, fOdstep1, 21);
            }


            // 26 cells, one per account digit, in the row that carries the group separators.
            RectangleF[] oRambloki2 = new RectangleF[26];
            for (int i = 0; i < 26; i++)
                oRambloki2[i] = new RectangleF(92 + i * fOdstep1, 89, fOdstep1, 21);


            // Twelve cells from x 416 end at 416 + 12 × 21.63 = 675.56, the right edge of the
            // amount frame. The amount is right-aligned into them.
            RectangleF[] oRambloki3 = new RectangleF[12];
            for (int i = 0; i < 12; i++)
                oRambloki3[i] = new RectangleF(416 + i * fOdstep1, 126, fOdstep1, 21);


            // Filled only for "P". For other modes it holds empty rectangles, but it is read only
            // under "P".
            RectangleF[] oRambloki4 = new RectangleF[26];
            if (WplataPrzelew == "P")
            {
                for (int i = 0; i < 26; i++)
                    oRambloki4[i] = new RectangleF(92 + i * fOdstep1, 163, fOdstep1, 21);
            }

            // In "W" mode the sender account row is painted white and holds the amount in words
            // instead. The text comes from CLWartoscSlownie.WartoscSlownie and wraps within the
            // 561-unit width.
            if (WplataPrzelew == "W")
            {
                SolidBrush Pedz5488 = new SolidBrush(System.Drawing.Color.White);
                Graf.FillRectangle(Pedz5488, 93, 163, 561, 22);
                Pedz5488.Dispose();



                string KwotaSlownie = CLWartoscSlownie.WartoscSlownie(Kwota, "PLN");
                Rectangle dTrAdres115 = new Rectangle(93, 166, 561, 22);


                SolidBrush Pedz51 = new SolidBrush(System.Drawing.Color.Black);

                Font dfont21 = new Font("Times", 10, FontStyle.Regular, GraphicsUnit.Pixel, 238);
                Graf.DrawString(KwotaSlownie, dfont21, Pedz51, dTrAdres115);
                dfont21.Dispose();

                Pedz51.Dispose();
            }

            // Rows at y 200 and 237 for the sender name, 27 cells each, wrapping the same way as
            // the recipient name.
            RectangleF[] oRambloki5 = new RectangleF[54];
            for (int i = 0; i < 54; i++)
            {
                if (i < 27)
                    oRambloki5[i] = new RectangleF(92 + i * fOdstep1, 200, fOdstep1, 21);
                else
                    oRambloki5[i] = new RectangleF(92 + (i - 27) * fOdstep1, 237, fOdstep1, 21);
            }


            // Rows at y 274 and 310 for the title. The second row is 22 units tall to fill the
            // space down to the band at 333.
            RectangleF[] oRambloki6 = new RectangleF[54];
            for (int i = 0; i < 54; i++)
            {
                if (i < 27)
                    oRambloki6[i] = new RectangleF(92 + i * fOdstep1, 274, fOdstep1, 21);
                else
                    oRambloki6[i] = new RectangleF(92 + (i - 27) * fOdstep1, 310, fOdstep1, 22);
            }


            // Upper-cased with the current culture and cut to 54 characters, two full rows, so
            // every index stays inside oRambloki1.
            NazwaOdbiorcy = NazwaOdbiorcy.ToUpper();
            if (NazwaOdbiorcy.Length > 54)
                NazwaOdbiorcy = NazwaOdbiorcy.Substring(0, 54);

            SolidBrush Pedz43 = new SolidBrush(System.Drawing.Color.Black);
            Font Font1 = new Font("Times", 14, FontStyle.Regular);
            for (int i = 0; i < NazwaOdbiorcy.Length; i++)
                Graf.DrawString(NazwaOdbiorcy.Substring(i, 1), Font1, Pedz43, oRambloki1[i], FormatLitery);


            // Spaces are removed first. Longer than 26 characters with a leading letter, two
            // characters are dropped: "XX" plus 26 digits becomes 26. Any other result still over
            // 26 is rejected, and so is one that is still not 26. Numbers of 26 or fewer pass
            // unchecked and fill the cells from the left, leaving empty cells on the right.
            NrRachunkuOdb = NrRachunkuOdb.Replace(" ", "");
            if (NrRachunkuOdb.Length > 26)
            {
                //wywalna litera na początku w numerze konta? !!!
                if (Char.IsLetter(NrRachunkuOdb[0]))
                    NrRachunkuOdb = NrRachunkuOdb.Substring(2, NrRachunkuOdb.Length - 2);
                //Jeszcze numer źle podany? !!!
                if (NrRachunkuOdb.Length != 26)
                {
                    // Returning false stops this copy before any data below is drawn; the caller
                    // then skips the second copy and cancels the page.
                    MessageBox.Show("Nieprawidłowy numer rachunku odbiorcy.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            SolidBrush Pedz44 = new SolidBrush(System.Drawing.Color.Black);
            Font Font2 = new Font("Times", 14, FontStyle.Regular);
            for (int i = 0; i < NrRachunkuOdb.Length; i++)
                Graf.DrawString(NrRachunkuOdb.Substring(i, 1), Font2, Pedz44, oRambloki2[i]);


            // Rejected when the text is over 12 characters, the number of amount cells; a minus
            // sign and the separator count toward that. 1234.50m gives "1234.50", 7 characters,
            // which fill cells 5 to 11.
            string sKwota = Kwota.ToString();
            if (sKwota.Length > 12)
            {
                MessageBox.Show("Nieprawidłowo podana kwota do wpłaty.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            SolidBrush Pedz45 = new SolidBrush(System.Drawing.Color.Black);
            Font Font3 = new Font("Times", 14, FontStyle.Regular);
            for (int i = 0; i < sKwota.Length; i++)
                Graf.DrawString(sKwota.Substring(sKwota.Length - 1 - i, 1), Font3, Pedz45, oRambloki3[11 - i]);



            // The sender account follows the same rules as the recipient's. In "W" mode its row
            // already holds the amount in words, so it is skipped.
            if (WplataPrzelew == "P")
            {
                NrRachunkuZlec = NrRachunkuZlec.Replace(" ", "");
                if (NrRachunkuZlec.Length > 26)
                {
                    //wywalna litera na początku w numerze konta? !!!
                    if (Char.IsLetter(NrRachunkuZlec[0]))
                        NrRachunkuZlec = NrRachunkuZlec.Substring(2, NrRachunkuZlec.Length - 2);
                    //Jeszcze numer źle podany? !!!
                    if (NrRachunkuZlec.Length != 26)
                    {
                        MessageBox.Show("Nieprawidłowy numer rachunku nadawcy.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                SolidBrush Pedz45a = new SolidBrush(System.Drawing.Color.Black);
                Font Font5 = new Font("Times", 14, FontStyle.Regular);
                for (int i = 0; i < NrRachunkuZlec.Length; i++)
                    Graf.DrawString(NrRachunkuZlec.Substring(i, 1), Font5, Pedz45a, oRambloki4[i]);
            }



            // Same rule as the recipient name: upper-cased, cut to 54 characters, one character
            // per cell, drawn with FormatLitery.
            NazwaZlec = NazwaZlec.ToUpper();
            if (NazwaZlec.Length > 54)
                NazwaZlec = NazwaZlec.Substring(0, 54);

            SolidBrush Pedz46 = new SolidBrush(System.Drawing.Color.Black);
            Font Font4 = new Font("Times", 14, FontStyle.Regular);
            for (int i = 0; i < NazwaZlec.Length; i++)
                Graf.DrawString(NazwaZlec.Substring(i, 1), Font4, Pedz46, oRambloki5[i], FormatLitery);


            // The title is handled the same way, wrapping after 27 characters into the row at 310.
            Tytulem = Tytulem.ToUpper();
            if (Tytulem.Length > 54)
                Tytulem = Tytulem.Substring(0, 54);

            SolidBrush Pedz47 = new SolidBrush(System.Drawing.Color.Black);
            Font Font6 = new Font("Times", 14, FontStyle.Regular);
            for (int i = 0; i < Tytulem.Length; i++)
                Graf.DrawString(Tytulem.Substring(i, 1), Font6, Pedz47, oRambloki6[i], FormatLitery);


            // Every failed check has already returned false, so reaching here means the copy was
            // drawn in full and true comes back.
            return Gotowe;
        }


       
    }
}
