namespace SelroTro.Rozliczenia
{
    partial class FmDrukFormularza
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbParamWydruku = new System.Windows.Forms.GroupBox();
            this.labKwota = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rbPrzelew = new System.Windows.Forms.RadioButton();
            this.rbGotowka = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.tbTytulem = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labNrRachKontr = new System.Windows.Forms.Label();
            this.labTekstNrRachKontr = new System.Windows.Forms.Label();
            this.labNazwaKontr = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labNrRachFilii = new System.Windows.Forms.Label();
            this.labTekstNrRachFilii = new System.Windows.Forms.Label();
            this.labNazwaFilii = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.butUstawienia = new System.Windows.Forms.Button();
            this.butPodglad = new System.Windows.Forms.Button();
            this.butDrukuj = new System.Windows.Forms.Button();
            this.butAnuluj = new System.Windows.Forms.Button();
            this.gbParamWydruku.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbParamWydruku
            // 
            this.gbParamWydruku.Controls.Add(this.labKwota);
            this.gbParamWydruku.Controls.Add(this.label2);
            this.gbParamWydruku.Controls.Add(this.rbPrzelew);
            this.gbParamWydruku.Controls.Add(this.rbGotowka);
            this.gbParamWydruku.Controls.Add(this.label1);
            this.gbParamWydruku.Controls.Add(this.tbTytulem);
            this.gbParamWydruku.Controls.Add(this.groupBox3);
            this.gbParamWydruku.Controls.Add(this.groupBox2);
            this.gbParamWydruku.Location = new System.Drawing.Point(18, 12);
            this.gbParamWydruku.Name = "gbParamWydruku";
            this.gbParamWydruku.Size = new System.Drawing.Size(535, 249);
            this.gbParamWydruku.TabIndex = 0;
            this.gbParamWydruku.TabStop = false;
            this.gbParamWydruku.Text = "Parametry wydruku";
            // 
            // labKwota
            // 
            this.labKwota.AutoSize = true;
            this.labKwota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labKwota.Location = new System.Drawing.Point(12, 102);
            this.labKwota.Name = "labKwota";
            this.labKwota.Size = new System.Drawing.Size(20, 16);
            this.labKwota.TabIndex = 7;
            this.labKwota.Text = "...";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Kwota do wpłaty : ";
            // 
            // rbPrzelew
            // 
            this.rbPrzelew.AutoSize = true;
            this.rbPrzelew.Checked = true;
            this.rbPrzelew.Location = new System.Drawing.Point(274, 79);
            this.rbPrzelew.Name = "rbPrzelew";
            this.rbPrzelew.Size = new System.Drawing.Size(62, 17);
            this.rbPrzelew.TabIndex = 5;
            this.rbPrzelew.TabStop = true;
            this.rbPrzelew.Text = "Przelew";
            this.rbPrzelew.UseVisualStyleBackColor = true;
            this.rbPrzelew.CheckedChanged += new System.EventHandler(this.rbPrzelew_CheckedChanged);
            // 
            // rbGotowka
            // 
            this.rbGotowka.AutoSize = true;
            this.rbGotowka.Location = new System.Drawing.Point(274, 102);
            this.rbGotowka.Name = "rbGotowka";
            this.rbGotowka.Size = new System.Drawing.Size(68, 17);
            this.rbGotowka.TabIndex = 4;
            this.rbGotowka.Text = "Gotówka";
            this.rbGotowka.UseVisualStyleBackColor = true;
            this.rbGotowka.CheckedChanged += new System.EventHandler(this.rbGotowka_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Tytułem (maks. 54 znaki) : ";
            // 
            // tbTytulem
            // 
            this.tbTytulem.Location = new System.Drawing.Point(15, 38);
            this.tbTytulem.Name = "tbTytulem";
            this.tbTytulem.Size = new System.Drawing.Size(514, 20);
            this.tbTytulem.TabIndex = 2;
            this.tbTytulem.TextChanged += new System.EventHandler(this.tbTytulem_TextChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labNrRachKontr);
            this.groupBox3.Controls.Add(this.labTekstNrRachKontr);
            this.groupBox3.Controls.Add(this.labNazwaKontr);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Location = new System.Drawing.Point(274, 130);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(255, 104);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Kontrahent";
            // 
            // labNrRachKontr
            // 
            this.labNrRachKontr.AutoSize = true;
            this.labNrRachKontr.Location = new System.Drawing.Point(6, 75);
            this.labNrRachKontr.Name = "labNrRachKontr";
            this.labNrRachKontr.Size = new System.Drawing.Size(16, 13);
            this.labNrRachKontr.TabIndex = 3;
            this.labNrRachKontr.Text = "...";
            // 
            // labTekstNrRachKontr
            // 
            this.labTekstNrRachKontr.AutoSize = true;
            this.labTekstNrRachKontr.Location = new System.Drawing.Point(6, 62);
            this.labTekstNrRachKontr.Name = "labTekstNrRachKontr";
            this.labTekstNrRachKontr.Size = new System.Drawing.Size(95, 13);
            this.labTekstNrRachKontr.TabIndex = 2;
            this.labTekstNrRachKontr.Text = "Numer rachunku : ";
            // 
            // labNazwaKontr
            // 
            this.labNazwaKontr.AutoSize = true;
            this.labNazwaKontr.Location = new System.Drawing.Point(6, 40);
            this.labNazwaKontr.Name = "labNazwaKontr";
            this.labNazwaKontr.Size = new System.Drawing.Size(16, 13);
            this.labNazwaKontr.TabIndex = 1;
            this.labNazwaKontr.Text = "...";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 27);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(49, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Nazwa : ";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labNrRachFilii);
            this.groupBox2.Controls.Add(this.labTekstNrRachFilii);
            this.groupBox2.Controls.Add(this.labNazwaFilii);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(6, 130);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(255, 104);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Filia";
            // 
            // labNrRachFilii
            // 
            this.labNrRachFilii.AutoSize = true;
            this.labNrRachFilii.Location = new System.Drawing.Point(6, 75);
            this.labNrRachFilii.Name = "labNrRachFilii";
            this.labNrRachFilii.Size = new System.Drawing.Size(16, 13);
            this.labNrRachFilii.TabIndex = 3;
            this.labNrRachFilii.Text = "...";
            // 
            // labTekstNrRachFilii
            // 
            this.labTekstNrRachFilii.AutoSize = true;
            this.labTekstNrRachFilii.Location = new System.Drawing.Point(6, 62);
            this.labTekstNrRachFilii.Name = "labTekstNrRachFilii";
            this.labTekstNrRachFilii.Size = new System.Drawing.Size(95, 13);
            this.labTekstNrRachFilii.TabIndex = 2;
            this.labTekstNrRachFilii.Text = "Numer rachunku : ";
            // 
            // labNazwaFilii
            // 
            this.labNazwaFilii.AutoSize = true;
            this.labNazwaFilii.Location = new System.Drawing.Point(6, 40);
            this.labNazwaFilii.Name = "labNazwaFilii";
            this.labNazwaFilii.Size = new System.Drawing.Size(16, 13);
            this.labNazwaFilii.TabIndex = 1;
            this.labNazwaFilii.Text = "...";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Nazwa : ";
            // 
            // butUstawienia
            // 
            this.butUstawienia.Location = new System.Drawing.Point(18, 276);
            this.butUstawienia.Name = "butUstawienia";
            this.butUstawienia.Size = new System.Drawing.Size(75, 23);
            this.butUstawienia.TabIndex = 1;
            this.butUstawienia.Text = "Ustawienia";
            this.butUstawienia.UseVisualStyleBackColor = true;
            this.butUstawienia.Click += new System.EventHandler(this.butUstawienia_Click);
            // 
            // butPodglad
            // 
            this.butPodglad.Location = new System.Drawing.Point(108, 276);
            this.butPodglad.Name = "butPodglad";
            this.butPodglad.Size = new System.Drawing.Size(75, 23);
            this.butPodglad.TabIndex = 2;
            this.butPodglad.Text = "Podgląd";
            this.butPodglad.UseVisualStyleBackColor = true;
            this.butPodglad.Click += new System.EventHandler(this.butPodglad_Click);
            // 
            // butDrukuj
            // 
            this.butDrukuj.Location = new System.Drawing.Point(196, 276);
            this.butDrukuj.Name = "butDrukuj";
            this.butDrukuj.Size = new System.Drawing.Size(75, 23);
            this.butDrukuj.TabIndex = 3;
            this.butDrukuj.Text = "Drukuj";
            this.butDrukuj.UseVisualStyleBackColor = true;
            this.butDrukuj.Click += new System.EventHandler(this.butDrukuj_Click);
            // 
            // butAnuluj
            // 
            this.butAnuluj.Location = new System.Drawing.Point(478, 276);
            this.butAnuluj.Name = "butAnuluj";
            this.butAnuluj.Size = new System.Drawing.Size(75, 23);
            this.butAnuluj.TabIndex = 4;
            this.butAnuluj.Text = "Anuluj";
            this.butAnuluj.UseVisualStyleBackColor = true;
            this.butAnuluj.Click += new System.EventHandler(this.butAnuluj_Click);
            // 
            // FmDrukFormularza
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(565, 311);
            this.ControlBox = false;
            this.Controls.Add(this.butAnuluj);
            this.Controls.Add(this.butDrukuj);
            this.Controls.Add(this.butPodglad);
            this.Controls.Add(this.butUstawienia);
            this.Controls.Add(this.gbParamWydruku);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "FmDrukFormularza";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Drukowanie formularza wpłaty/przelewu";
            this.Load += new System.EventHandler(this.FmDrukFormularza_Load);
            this.gbParamWydruku.ResumeLayout(false);
            this.gbParamWydruku.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbParamWydruku;
        private System.Windows.Forms.RadioButton rbPrzelew;
        private System.Windows.Forms.RadioButton rbGotowka;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbTytulem;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button butUstawienia;
        private System.Windows.Forms.Button butPodglad;
        private System.Windows.Forms.Button butDrukuj;
        private System.Windows.Forms.Button butAnuluj;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labNrRachKontr;
        private System.Windows.Forms.Label labTekstNrRachKontr;
        private System.Windows.Forms.Label labNazwaKontr;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labNrRachFilii;
        private System.Windows.Forms.Label labTekstNrRachFilii;
        private System.Windows.Forms.Label labNazwaFilii;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labKwota;
    }
}
