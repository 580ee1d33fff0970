namespace CleanCashServiceUtilityV2.Forms
{
    partial class POSIdForm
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
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.POSIdLabel = new System.Windows.Forms.Label();
            this.POSIdTextbox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelPOSButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // POSIdLabel
            // 
            this.POSIdLabel.AutoSize = true;
            this.POSIdLabel.Location = new System.Drawing.Point(12, 15);
            this.POSIdLabel.Name = "POSIdLabel";
            this.POSIdLabel.Size = new System.Drawing.Size(40, 13);
            this.POSIdLabel.TabIndex = 0;
            // 
            // POSIdTextbox
            // 
            this.POSIdTextbox.Location = new System.Drawing.Point(12, 35);
            this.POSIdTextbox.MaxLength = 16;
            this.POSIdTextbox.Name = "POSIdTextbox";
            this.POSIdTextbox.Size = new System.Drawing.Size(250, 20);
            this.POSIdTextbox.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(106, 70);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelPOSButton
            // 
            this.CancelPOSButton.Location = new System.Drawing.Point(187, 70);
            this.CancelPOSButton.Name = "CancelPOSButton";
            this.CancelPOSButton.Size = new System.Drawing.Size(75, 23);
            this.CancelPOSButton.TabIndex = 3;
            this.CancelPOSButton.UseVisualStyleBackColor = true;
            this.CancelPOSButton.Click += new System.EventHandler(this.CancelPOSButton_Click);
            // 
            // POSIdForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelPOSButton;
            this.ClientSize = new System.Drawing.Size(276, 106);
            this.Controls.Add(this.POSIdLabel);
            this.Controls.Add(this.POSIdTextbox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelPOSButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "POSIdForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.Label POSIdLabel;
        private System.Windows.Forms.TextBox POSIdTextbox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelPOSButton;
    }
}
