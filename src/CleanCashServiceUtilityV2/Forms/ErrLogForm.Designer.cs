namespace CleanCashServiceUtilityV2.Forms
{
    partial class ErrLogForm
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
            this.components = new System.ComponentModel.Container();
            this.SaveToFileButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.StartUpPanel = new System.Windows.Forms.Panel();
            this.InstructionButtonLabel = new System.Windows.Forms.Label();
            this.ContinueButton = new System.Windows.Forms.Button();
            this.lblInstructionDipLabel = new System.Windows.Forms.Label();
            this.dipSwitch6 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch7 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch8 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch9 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch10 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch5 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch4 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch3 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch2 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch1 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.InstructionLabel = new System.Windows.Forms.Label();
            this.ReconnectInfoLabel = new System.Windows.Forms.Label();
            this.ErrLogTextbox = new System.Windows.Forms.RichTextBox();
            this.SaveDialog = new System.Windows.Forms.SaveFileDialog();
            this.WaitTimer = new System.Windows.Forms.Timer(this.components);
            this.ErrorListview = new System.Windows.Forms.ListView();
            this.ErrorListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ErrorMenuCopyCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.PowerOnInfoPanel = new System.Windows.Forms.Panel();
            this.PowerOnInfoLabel = new System.Windows.Forms.Label();
            this.StartUpPanel.SuspendLayout();
            this.ErrorListMenu.SuspendLayout();
            this.PowerOnInfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SaveToFileButton
            // 
            this.SaveToFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SaveToFileButton.Location = new System.Drawing.Point(12, 267);
            this.SaveToFileButton.Name = "SaveToFileButton";
            this.SaveToFileButton.Size = new System.Drawing.Size(110, 25);
            this.SaveToFileButton.TabIndex = 1;
            this.SaveToFileButton.Text = "Spara till fil";
            this.SaveToFileButton.UseVisualStyleBackColor = true;
            this.SaveToFileButton.Click += new System.EventHandler(this.SaveToFileButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(615, 267);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(110, 25);
            this.CloseButton.TabIndex = 2;
            this.CloseButton.Text = "Stäng";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // StartUpPanel
            // 
            this.StartUpPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StartUpPanel.Controls.Add(this.InstructionButtonLabel);
            this.StartUpPanel.Controls.Add(this.ContinueButton);
            this.StartUpPanel.Controls.Add(this.lblInstructionDipLabel);
            this.StartUpPanel.Controls.Add(this.dipSwitch6);
            this.StartUpPanel.Controls.Add(this.dipSwitch7);
            this.StartUpPanel.Controls.Add(this.dipSwitch8);
            this.StartUpPanel.Controls.Add(this.dipSwitch9);
            this.StartUpPanel.Controls.Add(this.dipSwitch10);
            this.StartUpPanel.Controls.Add(this.dipSwitch5);
            this.StartUpPanel.Controls.Add(this.dipSwitch4);
            this.StartUpPanel.Controls.Add(this.dipSwitch3);
            this.StartUpPanel.Controls.Add(this.dipSwitch2);
            this.StartUpPanel.Controls.Add(this.dipSwitch1);
            this.StartUpPanel.Controls.Add(this.InstructionLabel);
            this.StartUpPanel.Location = new System.Drawing.Point(1, 2);
            this.StartUpPanel.Name = "StartUpPanel";
            this.StartUpPanel.Size = new System.Drawing.Size(735, 259);
            this.StartUpPanel.TabIndex = 3;
            // 
            // InstructionButtonLabel
            // 
            this.InstructionButtonLabel.AutoSize = true;
            this.InstructionButtonLabel.Location = new System.Drawing.Point(255, 139);
            this.InstructionButtonLabel.Name = "InstructionButtonLabel";
            this.InstructionButtonLabel.Size = new System.Drawing.Size(181, 13);
            this.InstructionButtonLabel.TabIndex = 34;
            this.InstructionButtonLabel.Text = "Klicka på knapp vidare när du är klar";
            // 
            // ContinueButton
            // 
            this.ContinueButton.Location = new System.Drawing.Point(294, 172);
            this.ContinueButton.Name = "ContinueButton";
            this.ContinueButton.Size = new System.Drawing.Size(110, 25);
            this.ContinueButton.TabIndex = 33;
            this.ContinueButton.Text = "Vidare";
            this.ContinueButton.UseVisualStyleBackColor = true;
            this.ContinueButton.Click += new System.EventHandler(this.ContinueButton_Click);
            // 
            // lblInstructionDipLabel
            // 
            this.lblInstructionDipLabel.AutoSize = true;
            this.lblInstructionDipLabel.Location = new System.Drawing.Point(255, 65);
            this.lblInstructionDipLabel.Name = "lblInstructionDipLabel";
            this.lblInstructionDipLabel.Size = new System.Drawing.Size(117, 13);
            this.lblInstructionDipLabel.TabIndex = 32;
            this.lblInstructionDipLabel.Text = "Dippa dip 10 till läge off";
            // 
            // dipSwitch6
            // 
            this.dipSwitch6.DoNothing = false;
            this.dipSwitch6.Enabled = false;
            this.dipSwitch6.Identity = 6;
            this.dipSwitch6.Location = new System.Drawing.Point(328, 93);
            this.dipSwitch6.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch6.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch6.Name = "dipSwitch6";
            this.dipSwitch6.PreventClick = false;
            this.dipSwitch6.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch6.TabIndex = 31;
            this.dipSwitch6.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch7
            // 
            this.dipSwitch7.DoNothing = false;
            this.dipSwitch7.Enabled = false;
            this.dipSwitch7.Identity = 7;
            this.dipSwitch7.Location = new System.Drawing.Point(343, 93);
            this.dipSwitch7.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch7.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch7.Name = "dipSwitch7";
            this.dipSwitch7.PreventClick = false;
            this.dipSwitch7.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch7.TabIndex = 30;
            this.dipSwitch7.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch8
            // 
            this.dipSwitch8.DoNothing = false;
            this.dipSwitch8.Enabled = false;
            this.dipSwitch8.Identity = 8;
            this.dipSwitch8.Location = new System.Drawing.Point(358, 93);
            this.dipSwitch8.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch8.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch8.Name = "dipSwitch8";
            this.dipSwitch8.PreventClick = false;
            this.dipSwitch8.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch8.TabIndex = 29;
            this.dipSwitch8.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch9
            // 
            this.dipSwitch9.DoNothing = false;
            this.dipSwitch9.Enabled = false;
            this.dipSwitch9.Identity = 9;
            this.dipSwitch9.Location = new System.Drawing.Point(373, 93);
            this.dipSwitch9.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch9.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch9.Name = "dipSwitch9";
            this.dipSwitch9.PreventClick = false;
            this.dipSwitch9.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch9.TabIndex = 28;
            this.dipSwitch9.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch10
            // 
            this.dipSwitch10.DoNothing = false;
            this.dipSwitch10.Identity = 10;
            this.dipSwitch10.Location = new System.Drawing.Point(388, 93);
            this.dipSwitch10.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch10.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch10.Name = "dipSwitch10";
            this.dipSwitch10.PreventClick = true;
            this.dipSwitch10.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch10.TabIndex = 27;
            this.dipSwitch10.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Down;
            // 
            // dipSwitch5
            // 
            this.dipSwitch5.DoNothing = false;
            this.dipSwitch5.Enabled = false;
            this.dipSwitch5.Identity = 5;
            this.dipSwitch5.Location = new System.Drawing.Point(313, 93);
            this.dipSwitch5.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch5.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch5.Name = "dipSwitch5";
            this.dipSwitch5.PreventClick = false;
            this.dipSwitch5.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch5.TabIndex = 26;
            this.dipSwitch5.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch4
            // 
            this.dipSwitch4.DoNothing = false;
            this.dipSwitch4.Enabled = false;
            this.dipSwitch4.Identity = 4;
            this.dipSwitch4.Location = new System.Drawing.Point(298, 93);
            this.dipSwitch4.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch4.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch4.Name = "dipSwitch4";
            this.dipSwitch4.PreventClick = false;
            this.dipSwitch4.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch4.TabIndex = 25;
            this.dipSwitch4.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch3
            // 
            this.dipSwitch3.DoNothing = false;
            this.dipSwitch3.Enabled = false;
            this.dipSwitch3.Identity = 3;
            this.dipSwitch3.Location = new System.Drawing.Point(283, 93);
            this.dipSwitch3.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch3.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch3.Name = "dipSwitch3";
            this.dipSwitch3.PreventClick = false;
            this.dipSwitch3.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch3.TabIndex = 24;
            this.dipSwitch3.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch2
            // 
            this.dipSwitch2.DoNothing = false;
            this.dipSwitch2.Enabled = false;
            this.dipSwitch2.Identity = 2;
            this.dipSwitch2.Location = new System.Drawing.Point(268, 93);
            this.dipSwitch2.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch2.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch2.Name = "dipSwitch2";
            this.dipSwitch2.PreventClick = false;
            this.dipSwitch2.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch2.TabIndex = 23;
            this.dipSwitch2.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch1
            // 
            this.dipSwitch1.DoNothing = false;
            this.dipSwitch1.Enabled = false;
            this.dipSwitch1.Identity = 1;
            this.dipSwitch1.Location = new System.Drawing.Point(253, 93);
            this.dipSwitch1.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch1.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch1.Name = "dipSwitch1";
            this.dipSwitch1.PreventClick = false;
            this.dipSwitch1.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch1.TabIndex = 22;
            this.dipSwitch1.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // InstructionLabel
            // 
            this.InstructionLabel.AutoSize = true;
            this.InstructionLabel.Location = new System.Drawing.Point(255, 36);
            this.InstructionLabel.Name = "InstructionLabel";
            this.InstructionLabel.Size = new System.Drawing.Size(184, 13);
            this.InstructionLabel.TabIndex = 0;
            this.InstructionLabel.Text = "Gör CleanCash enheten spänningslös";
            // 
            // ReconnectInfoLabel
            // 
            this.ReconnectInfoLabel.AutoSize = true;
            this.ReconnectInfoLabel.Location = new System.Drawing.Point(9, 9);
            this.ReconnectInfoLabel.Name = "ReconnectInfoLabel";
            this.ReconnectInfoLabel.Size = new System.Drawing.Size(225, 13);
            this.ReconnectInfoLabel.TabIndex = 4;
            this.ReconnectInfoLabel.Text = "Anslut spänningen till CleanCash enheten igen";
            // 
            // ErrLogTextbox
            // 
            this.ErrLogTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ErrLogTextbox.Location = new System.Drawing.Point(11, 27);
            this.ErrLogTextbox.Name = "ErrLogTextbox";
            this.ErrLogTextbox.Size = new System.Drawing.Size(714, 230);
            this.ErrLogTextbox.TabIndex = 5;
            this.ErrLogTextbox.Text = CleanCashServiceUtilityV2.Languages.CCSULanguage._2010006;
            // 
            // WaitTimer
            // 
            this.WaitTimer.Tick += new System.EventHandler(this.WaitTimer_Tick);
            // 
            // ErrorListview
            // 
            this.ErrorListview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ErrorListview.Location = new System.Drawing.Point(11, 27);
            this.ErrorListview.Name = "ErrorListview";
            this.ErrorListview.Size = new System.Drawing.Size(715, 230);
            this.ErrorListview.TabIndex = 6;
            this.ErrorListview.UseCompatibleStateImageBehavior = false;
            this.ErrorListview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ErrorListview_KeyDown);
            this.ErrorListview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ErrorListview_MouseUp);
            // 
            // ErrorListMenu
            // 
            this.ErrorListMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ErrorMenuCopyCommand});
            this.ErrorListMenu.Name = "ErrorListMenu";
            this.ErrorListMenu.Size = new System.Drawing.Size(115, 26);
            // 
            // ErrorMenuCopyCommand
            // 
            this.ErrorMenuCopyCommand.Name = "ErrorMenuCopyCommand";
            this.ErrorMenuCopyCommand.Size = new System.Drawing.Size(114, 22);
            this.ErrorMenuCopyCommand.Text = "Kopiera";
            this.ErrorMenuCopyCommand.Click += new System.EventHandler(this.ErrorMenuCopyCommand_Click);
            // 
            // PowerOnInfoPanel
            // 
            this.PowerOnInfoPanel.BackColor = System.Drawing.SystemColors.Info;
            this.PowerOnInfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PowerOnInfoPanel.Controls.Add(this.PowerOnInfoLabel);
            this.PowerOnInfoPanel.Location = new System.Drawing.Point(168, 103);
            this.PowerOnInfoPanel.Name = "PowerOnInfoPanel";
            this.PowerOnInfoPanel.Size = new System.Drawing.Size(405, 63);
            this.PowerOnInfoPanel.TabIndex = 8;
            this.PowerOnInfoPanel.Visible = false;
            // 
            // PowerOnInfoLabel
            // 
            this.PowerOnInfoLabel.AutoSize = true;
            this.PowerOnInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PowerOnInfoLabel.Location = new System.Drawing.Point(178, 25);
            this.PowerOnInfoLabel.Name = "PowerOnInfoLabel";
            this.PowerOnInfoLabel.Size = new System.Drawing.Size(41, 13);
            this.PowerOnInfoLabel.TabIndex = 0;
            this.PowerOnInfoLabel.Text = "label1";
            // 
            // ErrLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(738, 299);
            this.Controls.Add(this.PowerOnInfoPanel);
            this.Controls.Add(this.StartUpPanel);
            this.Controls.Add(this.ErrorListview);
            this.Controls.Add(this.ErrLogTextbox);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.SaveToFileButton);
            this.Controls.Add(this.ReconnectInfoLabel);
            this.Name = "ErrLogForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ErrLogForm";
            this.StartUpPanel.ResumeLayout(false);
            this.StartUpPanel.PerformLayout();
            this.ErrorListMenu.ResumeLayout(false);
            this.PowerOnInfoPanel.ResumeLayout(false);
            this.PowerOnInfoPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button SaveToFileButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Panel StartUpPanel;
        private System.Windows.Forms.Label InstructionButtonLabel;
        private System.Windows.Forms.Button ContinueButton;
        private System.Windows.Forms.Label lblInstructionDipLabel;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch6;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch7;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch8;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch9;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch10;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch5;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch4;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch3;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch2;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch1;
        private System.Windows.Forms.Label InstructionLabel;
        private System.Windows.Forms.Label ReconnectInfoLabel;
        private System.Windows.Forms.RichTextBox ErrLogTextbox;
        private System.Windows.Forms.SaveFileDialog SaveDialog;
        private System.Windows.Forms.Timer WaitTimer;
        private System.Windows.Forms.ListView ErrorListview;
        private System.Windows.Forms.ContextMenuStrip ErrorListMenu;
        private System.Windows.Forms.ToolStripMenuItem ErrorMenuCopyCommand;
        private System.Windows.Forms.Panel PowerOnInfoPanel;
        private System.Windows.Forms.Label PowerOnInfoLabel;
    }
}
