namespace AchatOC {
	partial class FormCom2Device {
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.lblDoing = new System.Windows.Forms.Label();
			this.lblPleaseWait = new System.Windows.Forms.Label();
			this.bgwCom2Device = new System.ComponentModel.BackgroundWorker();
			this.sstStatusBarProgress = new System.Windows.Forms.StatusStrip();
			this.spbProgress = new System.Windows.Forms.ToolStripProgressBar();
			this.timPoll = new System.Windows.Forms.Timer(this.components);
			this.sstStatusBarProgress.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDoing
			// 
			this.lblDoing.AutoSize = true;
			this.lblDoing.Location = new System.Drawing.Point(27, 45);
			this.lblDoing.Name = "lblDoing";
			this.lblDoing.Size = new System.Drawing.Size(45, 13);
			this.lblDoing.TabIndex = 0;
			this.lblDoing.Text = "lblDoing";
			// 
			// lblPleaseWait
			// 
			this.lblPleaseWait.AutoSize = true;
			this.lblPleaseWait.Location = new System.Drawing.Point(27, 24);
			this.lblPleaseWait.Name = "lblPleaseWait";
			this.lblPleaseWait.Size = new System.Drawing.Size(71, 13);
			this.lblPleaseWait.TabIndex = 1;
			this.lblPleaseWait.Text = "lblPleaseWait";
			// 
			// bgwCom2Device
			// 
			this.bgwCom2Device.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCom2Device_DoWork);
			this.bgwCom2Device.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwCom2Device_RunWorkerCompleted);
			// 
			// sstStatusBarProgress
			// 
			this.sstStatusBarProgress.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.spbProgress});
			this.sstStatusBarProgress.Location = new System.Drawing.Point(0, 81);
			this.sstStatusBarProgress.Name = "sstStatusBarProgress";
			this.sstStatusBarProgress.Size = new System.Drawing.Size(242, 22);
			this.sstStatusBarProgress.TabIndex = 2;
			this.sstStatusBarProgress.Text = "sstStatusBarProgress";
			// 
			// spbProgress
			// 
			this.spbProgress.Name = "spbProgress";
			this.spbProgress.Size = new System.Drawing.Size(200, 16);
			// 
			// timPoll
			// 
			this.timPoll.Tick += new System.EventHandler(this.timPoll_Tick);
			// 
			// FormCom2Device
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(242, 103);
			this.Controls.Add(this.sstStatusBarProgress);
			this.Controls.Add(this.lblPleaseWait);
			this.Controls.Add(this.lblDoing);
			this.Name = "FormCom2Device";
			this.Text = "FormCom2Device";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCom2Device_FormClosing);
			this.sstStatusBarProgress.ResumeLayout(false);
			this.sstStatusBarProgress.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblDoing;
		private System.Windows.Forms.Label lblPleaseWait;
		private System.ComponentModel.BackgroundWorker bgwCom2Device;
		private System.Windows.Forms.StatusStrip sstStatusBarProgress;
		private System.Windows.Forms.ToolStripProgressBar spbProgress;
		private System.Windows.Forms.Timer timPoll;
	}
}
