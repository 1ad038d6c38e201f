namespace AchatOC
{
    partial class Form1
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
            this.mstMainMenu = new System.Windows.Forms.MenuStrip();
            this.mtsMenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mtsMenuFetchSampleList = new System.Windows.Forms.ToolStripMenuItem();
            this.mtsMenuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorExit = new System.Windows.Forms.ToolStripSeparator();
            this.mtsMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mtsMenuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mtsMenuInterface = new System.Windows.Forms.ToolStripMenuItem();
            this.mtsMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mtsMenuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tstToolBarMain = new System.Windows.Forms.ToolStrip();
            this.ptcFetchSampleList = new System.Windows.Forms.ToolStripButton();
            this.ptcOpen = new System.Windows.Forms.ToolStripButton();
            this.mstMainMenu.SuspendLayout();
            this.tstToolBarMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mstMainMenu
            // 
            this.mstMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mtsMenuFile,
            this.mtsMenuSettings,
            this.mtsMenuHelp});
            this.mstMainMenu.Location = new System.Drawing.Point(0, 0);
            this.mstMainMenu.Name = "mstMainMenu";
            this.mstMainMenu.Size = new System.Drawing.Size(784, 24);
            this.mstMainMenu.TabIndex = 0;
            // 
            // mtsMenuFile
            // 
            this.mtsMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mtsMenuFetchSampleList,
            this.mtsMenuOpen,
            this.toolStripSeparatorExit,
            this.mtsMenuExit});
            this.mtsMenuFile.Name = "mtsMenuFile";
            this.mtsMenuFile.Text = "mtsMenuFile";
            // 
            // mtsMenuFetchSampleList
            // 
            this.mtsMenuFetchSampleList.Name = "mtsMenuFetchSampleList";
            this.mtsMenuFetchSampleList.Text = "mtsMenuFetchSampleList";
            this.mtsMenuFetchSampleList.Click += new System.EventHandler(this.FetchSampleList_Click);
            // 
            // mtsMenuOpen
            // 
            this.mtsMenuOpen.Name = "mtsMenuOpen";
            this.mtsMenuOpen.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.mtsMenuOpen.Text = "mtsMenuOpen";
            this.mtsMenuOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorExit
            // 
            this.toolStripSeparatorExit.Name = "toolStripSeparatorExit";
            // 
            // mtsMenuExit
            // 
            this.mtsMenuExit.Name = "mtsMenuExit";
            this.mtsMenuExit.Text = "mtsMenuExit";
            this.mtsMenuExit.Click += new System.EventHandler(this.mtsMenuExit_Click);
            // 
            // mtsMenuSettings
            // 
            this.mtsMenuSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mtsMenuInterface});
            this.mtsMenuSettings.Name = "mtsMenuSettings";
            this.mtsMenuSettings.Text = "mtsMenuSettings";
            // 
            // mtsMenuInterface
            // 
            this.mtsMenuInterface.Name = "mtsMenuInterface";
            this.mtsMenuInterface.Text = "mtsMenuInterface";
            this.mtsMenuInterface.Click += new System.EventHandler(this.mtsMenuInterface_Click);
            // 
            // mtsMenuHelp
            // 
            this.mtsMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mtsMenuAbout});
            this.mtsMenuHelp.Name = "mtsMenuHelp";
            this.mtsMenuHelp.Text = "mtsMenuHelp";
            // 
            // mtsMenuAbout
            // 
            this.mtsMenuAbout.Name = "mtsMenuAbout";
            this.mtsMenuAbout.Text = "mtsMenuAbout";
            this.mtsMenuAbout.Click += new System.EventHandler(this.mtsMenuAbout_Click);
            // 
            // tstToolBarMain
            // 
            this.tstToolBarMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ptcFetchSampleList,
            this.ptcOpen});
            this.tstToolBarMain.Location = new System.Drawing.Point(0, 24);
            this.tstToolBarMain.Name = "tstToolBarMain";
            this.tstToolBarMain.Size = new System.Drawing.Size(784, 25);
            this.tstToolBarMain.TabIndex = 1;
            // 
            // ptcFetchSampleList
            // 
            this.ptcFetchSampleList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ptcFetchSampleList.Name = "ptcFetchSampleList";
            this.ptcFetchSampleList.Text = "ptcFetchSampleList";
            this.ptcFetchSampleList.Click += new System.EventHandler(this.FetchSampleList_Click);
            // 
            // ptcOpen
            // 
            this.ptcOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ptcOpen.Name = "ptcOpen";
            this.ptcOpen.Text = "ptcOpen";
            this.ptcOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.tstToolBarMain);
            this.Controls.Add(this.mstMainMenu);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mstMainMenu;
            this.Name = "Form1";
            this.Text = "Form1";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.MdiChildActivate += new System.EventHandler(this.Form1_MdiChildActivate);
            this.mstMainMenu.ResumeLayout(false);
            this.mstMainMenu.PerformLayout();
            this.tstToolBarMain.ResumeLayout(false);
            this.tstToolBarMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip mstMainMenu;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuFile;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuFetchSampleList;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorExit;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuExit;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuSettings;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuInterface;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuAbout;
        private System.Windows.Forms.ToolStrip tstToolBarMain;
        private System.Windows.Forms.ToolStripButton ptcFetchSampleList;
        private System.Windows.Forms.ToolStripButton ptcOpen;
    }
}
