namespace SelroTro.Rozliczenia
{
    partial class FmUwzglednienieKorekt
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
            this.lbOpis = new System.Windows.Forms.Label();
            this.btWszystkie = new System.Windows.Forms.Button();
            this.btKorFaktur = new System.Windows.Forms.Button();
            this.btKorParagonow = new System.Windows.Forms.Button();
            this.btBezKorekt = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbOpis
            // 
            this.lbOpis.AutoSize = true;
            this.lbOpis.Location = new System.Drawing.Point(12, 9);
            this.lbOpis.Name = "lbOpis";
            this.lbOpis.Size = new System.Drawing.Size(112, 13);
            this.lbOpis.TabIndex = 0;
            this.lbOpis.Text = "Uwzględnienie korekt:";
            // 
            // btWszystkie
            // 
            this.btWszystkie.Location = new System.Drawing.Point(12, 61);
            this.btWszystkie.Name = "btWszystkie";
            this.btWszystkie.Size = new System.Drawing.Size(146, 23);
            this.btWszystkie.TabIndex = 1;
            this.btWszystkie.Text = "Wszystkie";
            this.btWszystkie.UseVisualStyleBackColor = true;
            this.btWszystkie.Click += new System.EventHandler(this.btWszystkie_Click);
            // 
            // btKorFaktur
            // 
            this.btKorFaktur.Location = new System.Drawing.Point(12, 32);
            this.btKorFaktur.Name = "btKorFaktur";
            this.btKorFaktur.Size = new System.Drawing.Size(146, 23);
            this.btKorFaktur.TabIndex = 2;
            this.btKorFaktur.Text = "Tylko korekty faktur";
            this.btKorFaktur.UseVisualStyleBackColor = true;
            this.btKorFaktur.Click += new System.EventHandler(this.btKorFaktur_Click);
            // 
            // btKorParagonow
            // 
            this.btKorParagonow.Location = new System.Drawing.Point(164, 32);
            this.btKorParagonow.Name = "btKorParagonow";
            this.btKorParagonow.Size = new System.Drawing.Size(146, 23);
            this.btKorParagonow.TabIndex = 3;
            this.btKorParagonow.Text = "Tylko korekty paragonów";
            this.btKorParagonow.UseVisualStyleBackColor = true;
            this.btKorParagonow.Click += new System.EventHandler(this.btKorParagonow_Click);
            // 
            // btBezKorekt
            // 
            this.btBezKorekt.Location = new System.Drawing.Point(164, 61);
            this.btBezKorekt.Name = "btBezKorekt";
            this.btBezKorekt.Size = new System.Drawing.Size(146, 23);
            this.btBezKorekt.TabIndex = 0;
            this.btBezKorekt.Text = "Nie uwzględniaj korekt";
            this.btBezKorekt.UseVisualStyleBackColor = true;
            this.btBezKorekt.Click += new System.EventHandler(this.btBezKorekt_Click);
            // 
            // FmUwzglednienieKorekt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 92);
            this.ControlBox = false;
            this.Controls.Add(this.btBezKorekt);
            this.Controls.Add(this.btKorParagonow);
            this.Controls.Add(this.btKorFaktur);
            this.Controls.Add(this.btWszystkie);
            this.Controls.Add(this.lbOpis);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmUwzglednienieKorekt";
            this.Text = "FmUwzglednienieKorekt";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbOpis;
        private System.Windows.Forms.Button btWszystkie;
        private System.Windows.Forms.Button btKorFaktur;
        private System.Windows.Forms.Button btKorParagonow;
        private System.Windows.Forms.Button btBezKorekt;
    }
}
