namespace SelroTro.Rozliczenia
{
    partial class FmFormaSplaty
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
            this.btWybierz = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbSposobPlatnosciFA = new System.Windows.Forms.ComboBox();
            this.lbSposobPlatnosciOpisFA = new System.Windows.Forms.Label();
            this.kLinia1 = new SelroTro.Komponenty.kLinia();
            this.edData = new System.Windows.Forms.DateTimePicker();
            this.label = new System.Windows.Forms.Label();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btWybierz
            // 
            this.btWybierz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btWybierz.Location = new System.Drawing.Point(250, 147);
            this.btWybierz.Name = "btWybierz";
            this.btWybierz.Size = new System.Drawing.Size(75, 23);
            this.btWybierz.TabIndex = 0;
            this.btWybierz.Text = "Wybierz";
            this.btWybierz.UseVisualStyleBackColor = true;
            this.btWybierz.Click += new System.EventHandler(this.btWybierz_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbSposobPlatnosciFA);
            this.groupBox1.Controls.Add(this.lbSposobPlatnosciOpisFA);
            this.groupBox1.Controls.Add(this.kLinia1);
            this.groupBox1.Controls.Add(this.edData);
            this.groupBox1.Controls.Add(this.label);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(394, 124);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Wybierz formę płatności";
            // 
            // cbSposobPlatnosciFA
            // 
            this.cbSposobPlatnosciFA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSposobPlatnosciFA.FormattingEnabled = true;
            this.cbSposobPlatnosciFA.Location = new System.Drawing.Point(129, 28);
            this.cbSposobPlatnosciFA.Name = "cbSposobPlatnosciFA";
            this.cbSposobPlatnosciFA.Size = new System.Drawing.Size(238, 21);
            this.cbSposobPlatnosciFA.TabIndex = 10;
            this.cbSposobPlatnosciFA.SelectionChangeCommitted += new System.EventHandler(this.cbSposobPlatnosciFA_SelectionChangeCommitted);
            // 
            // lbSposobPlatnosciOpisFA
            // 
            this.lbSposobPlatnosciOpisFA.AutoSize = true;
            this.lbSposobPlatnosciOpisFA.Location = new System.Drawing.Point(21, 31);
            this.lbSposobPlatnosciOpisFA.Name = "lbSposobPlatnosciOpisFA";
            this.lbSposobPlatnosciOpisFA.Size = new System.Drawing.Size(86, 13);
            this.lbSposobPlatnosciOpisFA.TabIndex = 9;
            this.lbSposobPlatnosciOpisFA.Text = "sposob platnosci";
            // 
            // kLinia1
            // 
            this.kLinia1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.kLinia1.Location = new System.Drawing.Point(27, 64);
            this.kLinia1.Name = "kLinia1";
            this.kLinia1.Size = new System.Drawing.Size(341, 1);
            this.kLinia1.TabIndex = 6;
            this.kLinia1.TabStop = false;
            this.kLinia1.Text = "kLinia1";
            // 
            // edData
            // 
            this.edData.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.edData.Location = new System.Drawing.Point(93, 85);
            this.edData.Name = "edData";
            this.edData.Size = new System.Drawing.Size(129, 20);
            this.edData.TabIndex = 5;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(21, 88);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(62, 13);
            this.label.TabIndex = 4;
            this.label.Text = "Data spłaty";
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.Location = new System.Drawing.Point(331, 147);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btAnuluj.TabIndex = 0;
            this.btAnuluj.Text = "Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
            // 
            // FmFormaSplaty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 182);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btAnuluj);
            this.Controls.Add(this.btWybierz);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmFormaSplaty";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "     ";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FmFormaSplaty_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btWybierz;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btAnuluj;
        private SelroTro.Komponenty.kLinia kLinia1;
        private System.Windows.Forms.DateTimePicker edData;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.ComboBox cbSposobPlatnosciFA;
        private System.Windows.Forms.Label lbSposobPlatnosciOpisFA;
    }
}
