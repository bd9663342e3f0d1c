namespace SelroTro.Rozliczenia
{
    partial class FmWezwanieDoZaplatyPodglad
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource3 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.WezwanieDoZaplatyKontrahentBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.WezwanieDoZaplatyFirmaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.WezwanieDoZaplatyDokumentBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btZamknij = new System.Windows.Forms.Button();
            this.rvrPodglad = new Microsoft.Reporting.WinForms.ReportViewer();
            ((System.ComponentModel.ISupportInitialize)(this.WezwanieDoZaplatyKontrahentBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WezwanieDoZaplatyFirmaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WezwanieDoZaplatyDokumentBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // WezwanieDoZaplatyKontrahentBindingSource
            // 
            this.WezwanieDoZaplatyKontrahentBindingSource.DataSource = typeof(SelroTro.Rozliczenia.WezwanieDoZaplatyKontrahent);
            // 
            // WezwanieDoZaplatyFirmaBindingSource
            // 
            this.WezwanieDoZaplatyFirmaBindingSource.DataSource = typeof(SelroTro.Rozliczenia.WezwanieDoZaplatyFirma);
            // 
            // WezwanieDoZaplatyDokumentBindingSource
            // 
            this.WezwanieDoZaplatyDokumentBindingSource.DataSource = typeof(SelroTro.Rozliczenia.WezwanieDoZaplatyDokument);
            // 
            // btZamknij
            // 
            this.btZamknij.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btZamknij.Location = new System.Drawing.Point(696, 482);
            this.btZamknij.Name = "btZamknij";
            this.btZamknij.Size = new System.Drawing.Size(75, 23);
            this.btZamknij.TabIndex = 0;
            this.btZamknij.Text = "Zamknij";
            this.btZamknij.UseVisualStyleBackColor = true;
            this.btZamknij.Click += new System.EventHandler(this.btZamknij_Click);
            // 
            // rvrPodglad
            // 
            this.rvrPodglad.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            reportDataSource1.Name = "dsKontrahent";
            reportDataSource1.Value = this.WezwanieDoZaplatyKontrahentBindingSource;
            reportDataSource2.Name = "dsFirma";
            reportDataSource2.Value = this.WezwanieDoZaplatyFirmaBindingSource;
            reportDataSource3.Name = "dsDokument";
            reportDataSource3.Value = this.WezwanieDoZaplatyDokumentBindingSource;
            this.rvrPodglad.LocalReport.DataSources.Add(reportDataSource1);
            this.rvrPodglad.LocalReport.DataSources.Add(reportDataSource2);
            this.rvrPodglad.LocalReport.DataSources.Add(reportDataSource3);
            this.rvrPodglad.LocalReport.EnableExternalImages = true;
            this.rvrPodglad.LocalReport.EnableHyperlinks = true;
            this.rvrPodglad.LocalReport.ReportEmbeddedResource = "WezwanieDoZaplaty.rdlc";
            this.rvrPodglad.LocalReport.ReportPath = "WezwanieDoZaplaty.rdlc";
            this.rvrPodglad.Location = new System.Drawing.Point(12, 13);
            this.rvrPodglad.Name = "rvrPodglad";
            this.rvrPodglad.Size = new System.Drawing.Size(759, 451);
            this.rvrPodglad.TabIndex = 1;
            // 
            // FmWezwanieDoZaplatyPodglad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 516);
            this.Controls.Add(this.rvrPodglad);
            this.Controls.Add(this.btZamknij);
            this.Name = "FmWezwanieDoZaplatyPodglad";
            this.Text = "Wezwanie do zapłaty - podgląd";
            this.Load += new System.EventHandler(this.FmWezwanieDoZaplatyPodglad_Load);
            ((System.ComponentModel.ISupportInitialize)(this.WezwanieDoZaplatyKontrahentBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WezwanieDoZaplatyFirmaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WezwanieDoZaplatyDokumentBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btZamknij;
        private Microsoft.Reporting.WinForms.ReportViewer rvrPodglad;
        private System.Windows.Forms.BindingSource WezwanieDoZaplatyKontrahentBindingSource;
        private System.Windows.Forms.BindingSource WezwanieDoZaplatyFirmaBindingSource;
        private System.Windows.Forms.BindingSource WezwanieDoZaplatyDokumentBindingSource;
    }
}
