namespace SelroTro.Rozliczenia
{
    partial class FmWezwanieDoZaplaty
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
            this.rbPrzypomnienie = new System.Windows.Forms.RadioButton();
            this.rbPrzedprocesowe = new System.Windows.Forms.RadioButton();
            this.btGeneruj = new System.Windows.Forms.Button();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbPrzypomnienie
            // 
            this.rbPrzypomnienie.AutoSize = true;
            this.rbPrzypomnienie.Checked = true;
            this.rbPrzypomnienie.Location = new System.Drawing.Point(28, 25);
            this.rbPrzypomnienie.Name = "rbPrzypomnienie";
            this.rbPrzypomnienie.Size = new System.Drawing.Size(208, 17);
            this.rbPrzypomnienie.TabIndex = 0;
            this.rbPrzypomnienie.TabStop = true;
            this.rbPrzypomnienie.Text = "Przypomnienie o aktualnym zadłużeniu";
            this.rbPrzypomnienie.UseVisualStyleBackColor = true;
            // 
            // rbPrzedprocesowe
            // 
            this.rbPrzedprocesowe.AutoSize = true;
            this.rbPrzedprocesowe.Location = new System.Drawing.Point(28, 58);
            this.rbPrzedprocesowe.Name = "rbPrzedprocesowe";
            this.rbPrzedprocesowe.Size = new System.Drawing.Size(207, 17);
            this.rbPrzedprocesowe.TabIndex = 1;
            this.rbPrzedprocesowe.TabStop = true;
            this.rbPrzedprocesowe.Text = "Przedprocesowe wezwanie do zapłaty";
            this.rbPrzedprocesowe.UseVisualStyleBackColor = true;
            // 
            // btGeneruj
            // 
            this.btGeneruj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btGeneruj.Location = new System.Drawing.Point(164, 103);
            this.btGeneruj.Name = "btGeneruj";
            this.btGeneruj.Size = new System.Drawing.Size(75, 23);
            this.btGeneruj.TabIndex = 2;
            this.btGeneruj.Text = "Generuj";
            this.btGeneruj.UseVisualStyleBackColor = true;
            this.btGeneruj.Click += new System.EventHandler(this.btGeneruj_Click);
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(245, 103);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btAnuluj.TabIndex = 3;
            this.btAnuluj.Text = "Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            // 
            // FmWezwanieDoZaplaty
            // 
            this.AcceptButton = this.btGeneruj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btAnuluj;
            this.ClientSize = new System.Drawing.Size(332, 138);
            this.ControlBox = false;
            this.Controls.Add(this.btAnuluj);
            this.Controls.Add(this.btGeneruj);
            this.Controls.Add(this.rbPrzedprocesowe);
            this.Controls.Add(this.rbPrzypomnienie);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmWezwanieDoZaplaty";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wezwanie do zaplaty";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbPrzypomnienie;
        private System.Windows.Forms.RadioButton rbPrzedprocesowe;
        private System.Windows.Forms.Button btGeneruj;
        private System.Windows.Forms.Button btAnuluj;
    }
}
