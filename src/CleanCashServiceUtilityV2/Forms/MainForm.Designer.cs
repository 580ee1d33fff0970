namespace CleanCashServiceUtilityV2.Forms
{
    partial class MainForm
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.EndMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CommunicationMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.POSIdMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.LanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.svenskaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutMenuCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.PosIdButton = new System.Windows.Forms.Button();
            this.ErrLogButton = new System.Windows.Forms.Button();
            this.UpdateButton = new System.Windows.Forms.Button();
            this.CommunicationButton = new System.Windows.Forms.Button();
            this.EndButton = new System.Windows.Forms.Button();
            this.InfoStatusStrip = new System.Windows.Forms.StatusStrip();
            this.MainTab = new System.Windows.Forms.TabControl();
            this.InfoGroupbox = new System.Windows.Forms.GroupBox();
            this.CleanCashListview = new System.Windows.Forms.ListView();
            this.APIListview = new System.Windows.Forms.ListView();
            this.APIInfoGroupBox = new System.Windows.Forms.GroupBox();
            this.menuStrip1.SuspendLayout();
            this.InfoGroupbox.SuspendLayout();
            this.APIInfoGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenu,
            this.SettingsMenu,
            this.AboutMenu});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(674, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // FileMenu
            // 
            this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EndMenuCommand});
            this.FileMenu.Name = "FileMenu";
            this.FileMenu.Size = new System.Drawing.Size(46, 20);
            this.FileMenu.Text = "Arkiv";
            // 
            // EndMenuCommand
            // 
            this.EndMenuCommand.Name = "EndMenuCommand";
            this.EndMenuCommand.Size = new System.Drawing.Size(152, 22);
            this.EndMenuCommand.Text = "Avsluta";
            this.EndMenuCommand.Click += new System.EventHandler(this.EndButton_Click);
            // 
            // SettingsMenu
            // 
            this.SettingsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CommunicationMenuCommand,
            this.POSIdMenuCommand,
            this.toolStripMenuItem1,
            this.LanguageToolStripMenuItem});
            this.SettingsMenu.Name = "SettingsMenu";
            this.SettingsMenu.Size = new System.Drawing.Size(84, 20);
            this.SettingsMenu.Text = "Inställningar";
            // 
            // CommunicationMenuCommand
            // 
            this.CommunicationMenuCommand.Name = "CommunicationMenuCommand";
            this.CommunicationMenuCommand.Size = new System.Drawing.Size(160, 22);
            this.CommunicationMenuCommand.Text = "Kommunikation";
            this.CommunicationMenuCommand.Click += new System.EventHandler(this.CommunicationButton_Click);
            // 
            // POSIdMenuCommand
            // 
            this.POSIdMenuCommand.Name = "POSIdMenuCommand";
            this.POSIdMenuCommand.Size = new System.Drawing.Size(160, 22);
            this.POSIdMenuCommand.Text = "Sätt POSId";
            this.POSIdMenuCommand.Click += new System.EventHandler(this.PosIdButton_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(157, 6);
            // 
            // LanguageToolStripMenuItem
            // 
            this.LanguageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.svenskaToolStripMenuItem,
            this.englishToolStripMenuItem});
            this.LanguageToolStripMenuItem.Name = "LanguageToolStripMenuItem";
            this.LanguageToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.LanguageToolStripMenuItem.Text = "Språk";
            // 
            // svenskaToolStripMenuItem
            // 
            this.svenskaToolStripMenuItem.Name = "svenskaToolStripMenuItem";
            this.svenskaToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.svenskaToolStripMenuItem.Text = "Svenska";
            this.svenskaToolStripMenuItem.Click += new System.EventHandler(this.svenskaToolStripMenuItem_Click);
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.englishToolStripMenuItem.Text = "English";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // AboutMenu
            // 
            this.AboutMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AboutMenuCommand});
            this.AboutMenu.Name = "AboutMenu";
            this.AboutMenu.Size = new System.Drawing.Size(39, 20);
            this.AboutMenu.Text = "Om";
            // 
            // AboutMenuCommand
            // 
            this.AboutMenuCommand.Name = "AboutMenuCommand";
            this.AboutMenuCommand.Size = new System.Drawing.Size(218, 22);
            this.AboutMenuCommand.Text = "CleanCash service utility V2";
            this.AboutMenuCommand.Click += new System.EventHandler(this.AboutMenuCommand_Click);
            // 
            // PosIdButton
            // 
            this.PosIdButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PosIdButton.Location = new System.Drawing.Point(12, 299);
            this.PosIdButton.Name = "PosIdButton";
            this.PosIdButton.Size = new System.Drawing.Size(110, 25);
            this.PosIdButton.TabIndex = 2;
            this.PosIdButton.Text = "Sätt POSId";
            this.PosIdButton.UseVisualStyleBackColor = true;
            this.PosIdButton.Click += new System.EventHandler(this.PosIdButton_Click);
            // 
            // ErrLogButton
            // 
            this.ErrLogButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ErrLogButton.Location = new System.Drawing.Point(12, 330);
            this.ErrLogButton.Name = "ErrLogButton";
            this.ErrLogButton.Size = new System.Drawing.Size(110, 25);
            this.ErrLogButton.TabIndex = 3;
            this.ErrLogButton.Text = "Fel logg";
            this.ErrLogButton.UseVisualStyleBackColor = true;
            this.ErrLogButton.Click += new System.EventHandler(this.ErrLogButton_Click);
            // 
            // UpdateButton
            // 
            this.UpdateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UpdateButton.Location = new System.Drawing.Point(225, 299);
            this.UpdateButton.Name = "UpdateButton";
            this.UpdateButton.Size = new System.Drawing.Size(110, 25);
            this.UpdateButton.TabIndex = 4;
            this.UpdateButton.Text = "Uppdatera";
            this.UpdateButton.UseVisualStyleBackColor = true;
            this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
            // 
            // CommunicationButton
            // 
            this.CommunicationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CommunicationButton.Location = new System.Drawing.Point(552, 299);
            this.CommunicationButton.Name = "CommunicationButton";
            this.CommunicationButton.Size = new System.Drawing.Size(110, 25);
            this.CommunicationButton.TabIndex = 5;
            this.CommunicationButton.Text = "Kommunikation";
            this.CommunicationButton.UseVisualStyleBackColor = true;
            this.CommunicationButton.Click += new System.EventHandler(this.CommunicationButton_Click);
            // 
            // EndButton
            // 
            this.EndButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.EndButton.Location = new System.Drawing.Point(552, 330);
            this.EndButton.Name = "EndButton";
            this.EndButton.Size = new System.Drawing.Size(110, 25);
            this.EndButton.TabIndex = 6;
            this.EndButton.Text = "Avsluta";
            this.EndButton.UseVisualStyleBackColor = true;
            this.EndButton.Click += new System.EventHandler(this.EndButton_Click);
            // 
            // InfoStatusStrip
            // 
            this.InfoStatusStrip.Location = new System.Drawing.Point(0, 362);
            this.InfoStatusStrip.Name = "InfoStatusStrip";
            this.InfoStatusStrip.Size = new System.Drawing.Size(674, 22);
            this.InfoStatusStrip.TabIndex = 7;
            this.InfoStatusStrip.Text = "InfoStatusStrip";
            // 
            // MainTab
            // 
            this.MainTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainTab.Location = new System.Drawing.Point(5, 28);
            this.MainTab.Name = "MainTab";
            this.MainTab.SelectedIndex = 0;
            this.MainTab.Size = new System.Drawing.Size(669, 258);
            this.MainTab.TabIndex = 8;
            // 
            // InfoGroupbox
            // 
            this.InfoGroupbox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoGroupbox.Controls.Add(this.CleanCashListview);
            this.InfoGroupbox.Location = new System.Drawing.Point(128, 330);
            this.InfoGroupbox.Name = "InfoGroupbox";
            this.InfoGroupbox.Size = new System.Drawing.Size(289, 79);
            this.InfoGroupbox.TabIndex = 2;
            this.InfoGroupbox.TabStop = false;
            this.InfoGroupbox.Text = "Information om CleanCash enhet";
            // 
            // CleanCashListview
            // 
            this.CleanCashListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CleanCashListview.Location = new System.Drawing.Point(3, 16);
            this.CleanCashListview.Name = "CleanCashListview";
            this.CleanCashListview.Size = new System.Drawing.Size(283, 60);
            this.CleanCashListview.TabIndex = 0;
            this.CleanCashListview.UseCompatibleStateImageBehavior = false;
            this.CleanCashListview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CleanCashListview_KeyDown);
            // 
            // APIListview
            // 
            this.APIListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.APIListview.Location = new System.Drawing.Point(3, 16);
            this.APIListview.Name = "APIListview";
            this.APIListview.Size = new System.Drawing.Size(286, 54);
            this.APIListview.TabIndex = 0;
            this.APIListview.UseCompatibleStateImageBehavior = false;
            // 
            // APIInfoGroupBox
            // 
            this.APIInfoGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.APIInfoGroupBox.Controls.Add(this.APIListview);
            this.APIInfoGroupBox.Location = new System.Drawing.Point(320, 299);
            this.APIInfoGroupBox.Name = "APIInfoGroupBox";
            this.APIInfoGroupBox.Size = new System.Drawing.Size(292, 73);
            this.APIInfoGroupBox.TabIndex = 9;
            this.APIInfoGroupBox.TabStop = false;
            this.APIInfoGroupBox.Text = "Information om installerade API\'er";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 384);
            this.Controls.Add(this.APIInfoGroupBox);
            this.Controls.Add(this.InfoGroupbox);
            this.Controls.Add(this.MainTab);
            this.Controls.Add(this.InfoStatusStrip);
            this.Controls.Add(this.EndButton);
            this.Controls.Add(this.CommunicationButton);
            this.Controls.Add(this.UpdateButton);
            this.Controls.Add(this.ErrLogButton);
            this.Controls.Add(this.PosIdButton);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "MainForm";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.InfoGroupbox.ResumeLayout(false);
            this.APIInfoGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem FileMenu;
        private System.Windows.Forms.ToolStripMenuItem EndMenuCommand;
        private System.Windows.Forms.ToolStripMenuItem SettingsMenu;
        private System.Windows.Forms.ToolStripMenuItem CommunicationMenuCommand;
        private System.Windows.Forms.ToolStripMenuItem AboutMenu;
        private System.Windows.Forms.ToolStripMenuItem AboutMenuCommand;
        private CleanCashServiceUtilityV2.Classes.CConnection _connection = null;
        private CleanCashServiceUtilityV2.ConnectForm _connectForm = null;
        private System.Windows.Forms.Button PosIdButton;
        private System.Windows.Forms.Button ErrLogButton;
        private System.Windows.Forms.Button UpdateButton;
        private System.Windows.Forms.Button CommunicationButton;
        private System.Windows.Forms.Button EndButton;
        private System.Windows.Forms.StatusStrip InfoStatusStrip;
        private System.Windows.Forms.ToolStripMenuItem POSIdMenuCommand;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem LanguageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem svenskaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private CleanCashServiceUtilityV2.Classes.CCommon _common = null;
        private System.Resources.ResourceManager rm = null;
        private System.Windows.Forms.TabControl MainTab;
        private System.Windows.Forms.GroupBox InfoGroupbox;
        private System.Windows.Forms.ListView CleanCashListview;
        private System.Windows.Forms.ListView APIListview;
        private System.Windows.Forms.GroupBox APIInfoGroupBox;
        private bool _beta = false;
    }
}
