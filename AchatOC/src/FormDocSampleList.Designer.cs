namespace AchatOC
{
	partial class FormDocSampleList
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDocSampleList));
            this.dgvSampleList = new System.Windows.Forms.DataGridView();
            this.mstMenuSubDocSamples = new System.Windows.Forms.MenuStrip();
            this.mtsMenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mtsMenuMergeGetMVals = new System.Windows.Forms.ToolStripMenuItem();
            this.subToolBarSamples = new System.Windows.Forms.ToolStrip();
            this.ptcMergeGetMVals = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleList)).BeginInit();
            this.mstMenuSubDocSamples.SuspendLayout();
            this.subToolBarSamples.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSampleList
            // 
            this.dgvSampleList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSampleList.Location = new System.Drawing.Point(12, 63);
            this.dgvSampleList.Name = "dgvSampleList";
            this.dgvSampleList.Size = new System.Drawing.Size(518, 291);
            this.dgvSampleList.TabIndex = 0;
            this.dgvSampleList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSampleList_CellDoubleClick);
            this.dgvSampleList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvSampleList_KeyDown);
            // 
            // mstMenuSubDocSamples
            // 
            this.mstMenuSubDocSamples.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mtsMenuFile});
            this.mstMenuSubDocSamples.Location = new System.Drawing.Point(0, 0);
            this.mstMenuSubDocSamples.Name = "mstMenuSubDocSamples";
            this.mstMenuSubDocSamples.Size = new System.Drawing.Size(542, 24);
            this.mstMenuSubDocSamples.TabIndex = 1;
            this.mstMenuSubDocSamples.Text = "mstMenuSubDocSamples";
            // 
            // mtsMenuFile
            // 
            this.mtsMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mtsMenuMergeGetMVals});
            this.mtsMenuFile.Name = "mtsMenuFile";
            this.mtsMenuFile.Size = new System.Drawing.Size(78, 20);
            this.mtsMenuFile.Text = "mtsMenuFile";
            // 
            // mtsMenuMergeGetMVals
            // 
            this.mtsMenuMergeGetMVals.Image = ((System.Drawing.Image)(resources.GetObject("mtsMenuMergeGetMVals.Image")));
            this.mtsMenuMergeGetMVals.Name = "mtsMenuMergeGetMVals";
            this.mtsMenuMergeGetMVals.Size = new System.Drawing.Size(202, 22);
            this.mtsMenuMergeGetMVals.Text = "mtsMenuMergeGetMVals";
            this.mtsMenuMergeGetMVals.Click += new System.EventHandler(this.mtsMenuMergeGetMVals_Click);
            // 
            // subToolBarSamples
            // 
            this.subToolBarSamples.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ptcMergeGetMVals});
            this.subToolBarSamples.Location = new System.Drawing.Point(0, 24);
            this.subToolBarSamples.Name = "subToolBarSamples";
            this.subToolBarSamples.Size = new System.Drawing.Size(542, 25);
            this.subToolBarSamples.TabIndex = 2;
            this.subToolBarSamples.Text = "subToolBarSamples";
            // 
            // ptcMergeGetMVals
            // 
            this.ptcMergeGetMVals.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ptcMergeGetMVals.Image = ((System.Drawing.Image)(resources.GetObject("ptcMergeGetMVals.Image")));
            this.ptcMergeGetMVals.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ptcMergeGetMVals.Name = "ptcMergeGetMVals";
            this.ptcMergeGetMVals.Size = new System.Drawing.Size(23, 22);
            this.ptcMergeGetMVals.Text = "ptcMergeGetMVals";
            this.ptcMergeGetMVals.Click += new System.EventHandler(this.ptcMergeGetMVals_Click);
            // 
            // FormDocSampleList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 366);
            this.Controls.Add(this.subToolBarSamples);
            this.Controls.Add(this.dgvSampleList);
            this.Controls.Add(this.mstMenuSubDocSamples);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mstMenuSubDocSamples;
            this.Name = "FormDocSampleList";
            this.Text = "FormDocSampleList";
            this.SizeChanged += new System.EventHandler(this.FormDocSampleList_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleList)).EndInit();
            this.mstMenuSubDocSamples.ResumeLayout(false);
            this.mstMenuSubDocSamples.PerformLayout();
            this.subToolBarSamples.ResumeLayout(false);
            this.subToolBarSamples.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.DataGridView dgvSampleList;
		private System.Windows.Forms.MenuStrip mstMenuSubDocSamples;
		private System.Windows.Forms.ToolStripMenuItem mtsMenuFile;
		private System.Windows.Forms.ToolStripMenuItem mtsMenuMergeGetMVals;
		private System.Windows.Forms.ToolStrip subToolBarSamples;
		private System.Windows.Forms.ToolStripButton ptcMergeGetMVals;
	}
}
