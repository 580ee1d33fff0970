namespace CleanCashServiceUtilityV2
{
    partial class ConnectForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.EndCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguageCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.SeLanguageCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.EnLanguageCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.ComPortLabel = new System.Windows.Forms.Label();
            this.SpeedLabel = new System.Windows.Forms.Label();
            this.HandshakeLabel = new System.Windows.Forms.Label();
            this.ComPortCombo = new System.Windows.Forms.ComboBox();
            this.SpeedCombo = new System.Windows.Forms.ComboBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.SeekDeviceButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.HandshakeCombo = new System.Windows.Forms.ComboBox();
            this.InfoStatusStrip = new System.Windows.Forms.StatusStrip();
            this.dipSwitch1 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch2 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch3 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch4 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch5 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch6 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch7 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch8 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch9 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.dipSwitch10 = new CleanCash.Controls.DipSwitch.DipSwitch();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenu,
            this.SettingsMenu});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(374, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // FileMenu
            // 
            this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CloseCommand,
            this.EndCommand});
            this.FileMenu.Name = "FileMenu";
            this.FileMenu.Size = new System.Drawing.Size(46, 20);
            this.FileMenu.Text = "Arkiv";
            // 
            // CloseCommand
            // 
            this.CloseCommand.Name = "CloseCommand";
            this.CloseCommand.Size = new System.Drawing.Size(113, 22);
            this.CloseCommand.Text = "Stäng";
            this.CloseCommand.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // EndCommand
            // 
            this.EndCommand.Name = "EndCommand";
            this.EndCommand.Size = new System.Drawing.Size(113, 22);
            this.EndCommand.Text = "Avsluta";
            this.EndCommand.Click += new System.EventHandler(this.EndCommand_Click);
            // 
            // SettingsMenu
            // 
            this.SettingsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LanguageCommand});
            this.SettingsMenu.Name = "SettingsMenu";
            this.SettingsMenu.Size = new System.Drawing.Size(84, 20);
            this.SettingsMenu.Text = "Inställningar";
            // 
            // LanguageCommand
            // 
            this.LanguageCommand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SeLanguageCommand,
            this.EnLanguageCommand});
            this.LanguageCommand.Name = "LanguageCommand";
            this.LanguageCommand.Size = new System.Drawing.Size(103, 22);
            this.LanguageCommand.Text = "Språk";
            // 
            // SeLanguageCommand
            // 
            this.SeLanguageCommand.Name = "SeLanguageCommand";
            this.SeLanguageCommand.Size = new System.Drawing.Size(116, 22);
            this.SeLanguageCommand.Text = "Svenska";
            this.SeLanguageCommand.Click += new System.EventHandler(this.SeLanguageCommand_Click);
            // 
            // EnLanguageCommand
            // 
            this.EnLanguageCommand.Name = "EnLanguageCommand";
            this.EnLanguageCommand.Size = new System.Drawing.Size(116, 22);
            this.EnLanguageCommand.Text = "English";
            this.EnLanguageCommand.Click += new System.EventHandler(this.EnLanguageCommand_Click);
            // 
            // InfoLabel
            // 
            this.InfoLabel.AutoSize = true;
            this.InfoLabel.Location = new System.Drawing.Point(13, 28);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(25, 13);
            this.InfoLabel.TabIndex = 1;
            this.InfoLabel.Text = "Info";
            // 
            // ComPortLabel
            // 
            this.ComPortLabel.AutoSize = true;
            this.ComPortLabel.Location = new System.Drawing.Point(13, 59);
            this.ComPortLabel.Name = "ComPortLabel";
            this.ComPortLabel.Size = new System.Drawing.Size(52, 13);
            this.ComPortLabel.TabIndex = 2;
            this.ComPortLabel.Text = "COM-port";
            // 
            // SpeedLabel
            // 
            this.SpeedLabel.AutoSize = true;
            this.SpeedLabel.Location = new System.Drawing.Point(13, 94);
            this.SpeedLabel.Name = "SpeedLabel";
            this.SpeedLabel.Size = new System.Drawing.Size(52, 13);
            this.SpeedLabel.TabIndex = 3;
            this.SpeedLabel.Text = "Hastighet";
            // 
            // HandshakeLabel
            // 
            this.HandshakeLabel.AutoSize = true;
            this.HandshakeLabel.Location = new System.Drawing.Point(13, 128);
            this.HandshakeLabel.Name = "HandshakeLabel";
            this.HandshakeLabel.Size = new System.Drawing.Size(76, 13);
            this.HandshakeLabel.TabIndex = 4;
            this.HandshakeLabel.Text = "Handskakning";
            // 
            // ComPortCombo
            // 
            this.ComPortCombo.FormattingEnabled = true;
            this.ComPortCombo.Location = new System.Drawing.Point(104, 56);
            this.ComPortCombo.Name = "ComPortCombo";
            this.ComPortCombo.Size = new System.Drawing.Size(107, 21);
            this.ComPortCombo.TabIndex = 0;
            // 
            // SpeedCombo
            // 
            this.SpeedCombo.FormattingEnabled = true;
            this.SpeedCombo.Location = new System.Drawing.Point(104, 91);
            this.SpeedCombo.Name = "SpeedCombo";
            this.SpeedCombo.Size = new System.Drawing.Size(107, 21);
            this.SpeedCombo.TabIndex = 1;
            this.SpeedCombo.SelectedIndexChanged += new System.EventHandler(this.SpeedCombo_SelectedIndexChanged);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(12, 164);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(110, 25);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // SeekDeviceButton
            // 
            this.SeekDeviceButton.Location = new System.Drawing.Point(133, 164);
            this.SeekDeviceButton.Name = "SeekDeviceButton";
            this.SeekDeviceButton.Size = new System.Drawing.Size(110, 25);
            this.SeekDeviceButton.TabIndex = 4;
            this.SeekDeviceButton.Text = "Sök enhet";
            this.SeekDeviceButton.UseVisualStyleBackColor = true;
            this.SeekDeviceButton.Click += new System.EventHandler(this.SeekDeviceButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(255, 164);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(110, 25);
            this.CloseButton.TabIndex = 5;
            this.CloseButton.Text = "Stäng";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // HandshakeCombo
            // 
            this.HandshakeCombo.FormattingEnabled = true;
            this.HandshakeCombo.Location = new System.Drawing.Point(104, 125);
            this.HandshakeCombo.Name = "HandshakeCombo";
            this.HandshakeCombo.Size = new System.Drawing.Size(107, 21);
            this.HandshakeCombo.TabIndex = 2;
            this.HandshakeCombo.SelectedIndexChanged += new System.EventHandler(this.HandshakeCombo_SelectedIndexChanged);
            // 
            // InfoStatusStrip
            // 
            this.InfoStatusStrip.Location = new System.Drawing.Point(0, 194);
            this.InfoStatusStrip.Name = "InfoStatusStrip";
            this.InfoStatusStrip.Size = new System.Drawing.Size(374, 22);
            this.InfoStatusStrip.TabIndex = 23;
            // 
            // dipSwitch1
            // 
            this.dipSwitch1.DoNothing = false;
            this.dipSwitch1.Identity = 88;
            this.dipSwitch1.Location = new System.Drawing.Point(217, 102);
            this.dipSwitch1.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch1.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch1.Name = "dipSwitch1";
            this.dipSwitch1.PreventClick = false;
            this.dipSwitch1.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch1.TabIndex = 24;
            this.dipSwitch1.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch2
            // 
            this.dipSwitch2.DoNothing = false;
            this.dipSwitch2.Identity = 88;
            this.dipSwitch2.Location = new System.Drawing.Point(231, 102);
            this.dipSwitch2.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch2.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch2.Name = "dipSwitch2";
            this.dipSwitch2.PreventClick = false;
            this.dipSwitch2.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch2.TabIndex = 25;
            this.dipSwitch2.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch3
            // 
            this.dipSwitch3.DoNothing = false;
            this.dipSwitch3.Identity = 88;
            this.dipSwitch3.Location = new System.Drawing.Point(245, 102);
            this.dipSwitch3.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch3.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch3.Name = "dipSwitch3";
            this.dipSwitch3.PreventClick = false;
            this.dipSwitch3.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch3.TabIndex = 26;
            this.dipSwitch3.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch4
            // 
            this.dipSwitch4.DoNothing = false;
            this.dipSwitch4.Identity = 88;
            this.dipSwitch4.Location = new System.Drawing.Point(259, 102);
            this.dipSwitch4.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch4.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch4.Name = "dipSwitch4";
            this.dipSwitch4.PreventClick = false;
            this.dipSwitch4.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch4.TabIndex = 27;
            this.dipSwitch4.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch5
            // 
            this.dipSwitch5.DoNothing = false;
            this.dipSwitch5.Identity = 88;
            this.dipSwitch5.Location = new System.Drawing.Point(273, 102);
            this.dipSwitch5.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch5.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch5.Name = "dipSwitch5";
            this.dipSwitch5.PreventClick = false;
            this.dipSwitch5.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch5.TabIndex = 28;
            this.dipSwitch5.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch6
            // 
            this.dipSwitch6.DoNothing = false;
            this.dipSwitch6.Identity = 88;
            this.dipSwitch6.Location = new System.Drawing.Point(287, 102);
            this.dipSwitch6.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch6.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch6.Name = "dipSwitch6";
            this.dipSwitch6.PreventClick = false;
            this.dipSwitch6.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch6.TabIndex = 29;
            this.dipSwitch6.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch7
            // 
            this.dipSwitch7.DoNothing = false;
            this.dipSwitch7.Identity = 88;
            this.dipSwitch7.Location = new System.Drawing.Point(301, 102);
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
            this.dipSwitch8.Identity = 88;
            this.dipSwitch8.Location = new System.Drawing.Point(315, 102);
            this.dipSwitch8.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch8.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch8.Name = "dipSwitch8";
            this.dipSwitch8.PreventClick = false;
            this.dipSwitch8.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch8.TabIndex = 31;
            this.dipSwitch8.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch9
            // 
            this.dipSwitch9.DoNothing = false;
            this.dipSwitch9.Identity = 88;
            this.dipSwitch9.Location = new System.Drawing.Point(329, 102);
            this.dipSwitch9.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch9.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch9.Name = "dipSwitch9";
            this.dipSwitch9.PreventClick = false;
            this.dipSwitch9.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch9.TabIndex = 32;
            this.dipSwitch9.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // dipSwitch10
            // 
            this.dipSwitch10.DoNothing = false;
            this.dipSwitch10.Identity = 88;
            this.dipSwitch10.Location = new System.Drawing.Point(343, 102);
            this.dipSwitch10.MaximumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch10.MinimumSize = new System.Drawing.Size(15, 34);
            this.dipSwitch10.Name = "dipSwitch10";
            this.dipSwitch10.PreventClick = false;
            this.dipSwitch10.Size = new System.Drawing.Size(15, 34);
            this.dipSwitch10.TabIndex = 33;
            this.dipSwitch10.Value = CleanCash.Controls.DipSwitch.eDipSwitchPosition.Up;
            // 
            // ConnectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 216);
            this.Controls.Add(this.dipSwitch10);
            this.Controls.Add(this.dipSwitch9);
            this.Controls.Add(this.dipSwitch8);
            this.Controls.Add(this.dipSwitch7);
            this.Controls.Add(this.dipSwitch6);
            this.Controls.Add(this.dipSwitch5);
            this.Controls.Add(this.dipSwitch4);
            this.Controls.Add(this.dipSwitch3);
            this.Controls.Add(this.dipSwitch2);
            this.Controls.Add(this.dipSwitch1);
            this.Controls.Add(this.InfoStatusStrip);
            this.Controls.Add(this.HandshakeCombo);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.SeekDeviceButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.SpeedCombo);
            this.Controls.Add(this.ComPortCombo);
            this.Controls.Add(this.HandshakeLabel);
            this.Controls.Add(this.SpeedLabel);
            this.Controls.Add(this.ComPortLabel);
            this.Controls.Add(this.InfoLabel);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ConnectForm";
            this.Text = "Anslutning";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectForm_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem FileMenu;
        private System.Windows.Forms.ToolStripMenuItem CloseCommand;
        private System.Windows.Forms.Label InfoLabel;
        private System.Windows.Forms.Label ComPortLabel;
        private System.Windows.Forms.Label SpeedLabel;
        private System.Windows.Forms.Label HandshakeLabel;
        private System.Windows.Forms.ComboBox ComPortCombo;
        private System.Windows.Forms.ComboBox SpeedCombo;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button SeekDeviceButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.ToolStripMenuItem EndCommand;
        private System.Windows.Forms.ComboBox HandshakeCombo;
        private System.Windows.Forms.StatusStrip InfoStatusStrip;
        private System.Windows.Forms.ToolStripMenuItem SettingsMenu;
        private System.Windows.Forms.ToolStripMenuItem LanguageCommand;
        private System.Windows.Forms.ToolStripMenuItem SeLanguageCommand;
        private System.Windows.Forms.ToolStripMenuItem EnLanguageCommand;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch1;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch2;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch3;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch4;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch5;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch6;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch7;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch8;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch9;
        private CleanCash.Controls.DipSwitch.DipSwitch dipSwitch10;
    }
}
