namespace AchatOC
{
    partial class FormDocMeasVals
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDocMeasVals));
            this.dgvMeasVals = new System.Windows.Forms.DataGridView();
            this.mstMenuSubDocMVals = new System.Windows.Forms.MenuStrip();
            this.mtsMenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1Merge = new System.Windows.Forms.ToolStripSeparator();
            this.mtsMenuMergeSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mtsMenuMergeCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2Merge = new System.Windows.Forms.ToolStripSeparator();
            this.mtsMenuMergePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.mtsMenuMergePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.printDoc = new System.Drawing.Printing.PrintDocument();
            this.limIcons = new System.Windows.Forms.ImageList(this.components);
            this.subToolBarMVals = new System.Windows.Forms.ToolStrip();
            this.ptcMergeSave = new System.Windows.Forms.ToolStripButton();
            this.ptcMergeCopy = new System.Windows.Forms.ToolStripButton();
            this.ptcMergePrintPreview = new System.Windows.Forms.ToolStripButton();
            this.ptcMergePrint = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasVals)).BeginInit();
            this.mstMenuSubDocMVals.SuspendLayout();
            this.subToolBarMVals.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvMeasVals
            // 
            this.dgvMeasVals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMeasVals.Location = new System.Drawing.Point(12, 64);
            this.dgvMeasVals.Name = "dgvMeasVals";
            this.dgvMeasVals.Size = new System.Drawing.Size(518, 290);
            this.dgvMeasVals.TabIndex = 2;
            this.dgvMeasVals.SelectionChanged += new System.EventHandler(this.dgvMeasVals_SelectionChanged);
            // 
            // mstMenuSubDocMVals
            // 
            this.mstMenuSubDocMVals.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mtsMenuFile});
            this.mstMenuSubDocMVals.Location = new System.Drawing.Point(0, 0);
            this.mstMenuSubDocMVals.Name = "mstMenuSubDocMVals";
            this.mstMenuSubDocMVals.Size = new System.Drawing.Size(542, 24);
            this.mstMenuSubDocMVals.TabIndex = 3;
            this.mstMenuSubDocMVals.Text = "mstMenuSubDocMVals";
            // 
            // mtsMenuFile
            // 
            this.mtsMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1Merge,
            this.mtsMenuMergeSave,
            this.mtsMenuMergeCopy,
            this.toolStripSeparator2Merge,
            this.mtsMenuMergePrintPreview,
            this.mtsMenuMergePrint});
            this.mtsMenuFile.Name = "mtsMenuFile";
            this.mtsMenuFile.Size = new System.Drawing.Size(88, 20);
            this.mtsMenuFile.Text = "mtsMenuFile";
            // 
            // toolStripSeparator1Merge
            // 
            this.toolStripSeparator1Merge.Name = "toolStripSeparator1Merge";
            this.toolStripSeparator1Merge.Size = new System.Drawing.Size(222, 6);
            // 
            // mtsMenuMergeSave
            // 
            this.mtsMenuMergeSave.Image = ((System.Drawing.Image)(resources.GetObject("mtsMenuMergeSave.Image")));
            this.mtsMenuMergeSave.Name = "mtsMenuMergeSave";
            this.mtsMenuMergeSave.Size = new System.Drawing.Size(225, 22);
            this.mtsMenuMergeSave.Text = "mtsMenuMergeSave";
            this.mtsMenuMergeSave.Click += new System.EventHandler(this.mtsMenuMergeSave_Click);
            // 
            // mtsMenuMergeCopy
            // 
            this.mtsMenuMergeCopy.Image = ((System.Drawing.Image)(resources.GetObject("mtsMenuMergeCopy.Image")));
            this.mtsMenuMergeCopy.Name = "mtsMenuMergeCopy";
            this.mtsMenuMergeCopy.Size = new System.Drawing.Size(225, 22);
            this.mtsMenuMergeCopy.Text = "mtsMenuMergeCopy";
            this.mtsMenuMergeCopy.Click += new System.EventHandler(this.mtsMenuMergeCopy_Click);
            // 
            // toolStripSeparator2Merge
            // 
            this.toolStripSeparator2Merge.Name = "toolStripSeparator2Merge";
            this.toolStripSeparator2Merge.Size = new System.Drawing.Size(222, 6);
            // 
            // mtsMenuMergePrintPreview
            // 
            this.mtsMenuMergePrintPreview.Name = "mtsMenuMergePrintPreview";
            this.mtsMenuMergePrintPreview.Size = new System.Drawing.Size(225, 22);
            this.mtsMenuMergePrintPreview.Text = "mtsMenuMergePrintPreview";
            this.mtsMenuMergePrintPreview.Click += new System.EventHandler(this.mtsMenuMergePrintPreview_Click);
            // 
            // mtsMenuMergePrint
            // 
            this.mtsMenuMergePrint.Name = "mtsMenuMergePrint";
            this.mtsMenuMergePrint.Size = new System.Drawing.Size(225, 22);
            this.mtsMenuMergePrint.Text = "mtsMenuMergePrint";
            this.mtsMenuMergePrint.Click += new System.EventHandler(this.mtsMenuMergePrint_Click);
            // 
            // printDoc
            // 
            this.printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDoc_PrintPage);
            // 
            // limIcons
            // 
            this.limIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("limIcons.ImageStream")));
            this.limIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.limIcons.Images.SetKeyName(0, "");
            this.limIcons.Images.SetKeyName(1, "");
            this.limIcons.Images.SetKeyName(2, "");
            this.limIcons.Images.SetKeyName(3, "");
            this.limIcons.Images.SetKeyName(4, "");
            this.limIcons.Images.SetKeyName(5, "");
            this.limIcons.Images.SetKeyName(6, "");
            this.limIcons.Images.SetKeyName(7, "");
            this.limIcons.Images.SetKeyName(8, "");
            this.limIcons.Images.SetKeyName(9, "");
            this.limIcons.Images.SetKeyName(10, "");
            this.limIcons.Images.SetKeyName(11, "");
            this.limIcons.Images.SetKeyName(12, "");
            this.limIcons.Images.SetKeyName(13, "");
            // 
            // subToolBarMVals
            // 
            this.subToolBarMVals.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ptcMergeSave,
            this.ptcMergeCopy,
            this.ptcMergePrintPreview,
            this.ptcMergePrint});
            this.subToolBarMVals.Location = new System.Drawing.Point(0, 24);
            this.subToolBarMVals.Name = "subToolBarMVals";
            this.subToolBarMVals.Size = new System.Drawing.Size(542, 25);
            this.subToolBarMVals.TabIndex = 4;
            this.subToolBarMVals.Text = "subToolBarMVals";
            // 
            // ptcMergeSave
            // 
            this.ptcMergeSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ptcMergeSave.Image = ((System.Drawing.Image)(resources.GetObject("ptcMergeSave.Image")));
            this.ptcMergeSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ptcMergeSave.Name = "ptcMergeSave";
            this.ptcMergeSave.Size = new System.Drawing.Size(23, 22);
            this.ptcMergeSave.Text = "ptcMergeSave";
            this.ptcMergeSave.Click += new System.EventHandler(this.ptcMergeSave_Click);
            // 
            // ptcMergeCopy
            // 
            this.ptcMergeCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ptcMergeCopy.Image = ((System.Drawing.Image)(resources.GetObject("ptcMergeCopy.Image")));
            this.ptcMergeCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ptcMergeCopy.Name = "ptcMergeCopy";
            this.ptcMergeCopy.Size = new System.Drawing.Size(23, 22);
            this.ptcMergeCopy.Text = "ptcMergeCopy";
            this.ptcMergeCopy.Click += new System.EventHandler(this.ptcMergeCopy_Click);
            // 
            // ptcMergePrintPreview
            // 
            this.ptcMergePrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ptcMergePrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("ptcMergePrintPreview.Image")));
            this.ptcMergePrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ptcMergePrintPreview.Name = "ptcMergePrintPreview";
            this.ptcMergePrintPreview.Size = new System.Drawing.Size(23, 22);
            this.ptcMergePrintPreview.Text = "ptcMergePrintPreview";
            this.ptcMergePrintPreview.Click += new System.EventHandler(this.ptcMergePrintPreview_Click);
            // 
            // ptcMergePrint
            // 
            this.ptcMergePrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ptcMergePrint.Image = ((System.Drawing.Image)(resources.GetObject("ptcMergePrint.Image")));
            this.ptcMergePrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ptcMergePrint.Name = "ptcMergePrint";
            this.ptcMergePrint.Size = new System.Drawing.Size(23, 22);
            this.ptcMergePrint.Text = "ptcMergePrint";
            this.ptcMergePrint.Click += new System.EventHandler(this.ptcMergePrint_Click);
            // 
            // FormDocMeasVals
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 366);
            this.Controls.Add(this.subToolBarMVals);
            this.Controls.Add(this.dgvMeasVals);
            this.Controls.Add(this.mstMenuSubDocMVals);
            this.MainMenuStrip = this.mstMenuSubDocMVals;
            this.Name = "FormDocMeasVals";
            this.Text = "FormDocMeasVals";
            this.SizeChanged += new System.EventHandler(this.FormDocMeasVals_SizeChanged);
            this.Shown += new System.EventHandler(this.FormDocMeasVals_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMeasVals)).EndInit();
            this.mstMenuSubDocMVals.ResumeLayout(false);
            this.mstMenuSubDocMVals.PerformLayout();
            this.subToolBarMVals.ResumeLayout(false);
            this.subToolBarMVals.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvMeasVals;
        private System.Windows.Forms.MenuStrip mstMenuSubDocMVals;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuFile;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuMergeSave;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuMergePrintPreview;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuMergePrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1Merge;
        private System.Drawing.Printing.PrintDocument printDoc;
        private System.Windows.Forms.ImageList limIcons;
        private System.Windows.Forms.ToolStrip subToolBarMVals;
        private System.Windows.Forms.ToolStripButton ptcMergeSave;
        private System.Windows.Forms.ToolStripButton ptcMergePrintPreview;
        private System.Windows.Forms.ToolStripButton ptcMergePrint;
        private System.Windows.Forms.ToolStripMenuItem mtsMenuMergeCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2Merge;
        private System.Windows.Forms.ToolStripButton ptcMergeCopy;
    }
}
