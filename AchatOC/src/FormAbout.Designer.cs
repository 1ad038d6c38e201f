namespace AchatOC
{
	partial class FormAbout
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblEMail = new System.Windows.Forms.Label();
            this.lblInternet = new System.Windows.Forms.Label();
            this.lblEMailAddress = new System.Windows.Forms.Label();
            this.lnkInternetAddress = new System.Windows.Forms.LinkLabel();
            this.cmdOK = new System.Windows.Forms.Button();
            this.pbxCaption = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductName.Location = new System.Drawing.Point(33, 96);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(135, 20);
            this.lblProductName.TabIndex = 0;
            this.lblProductName.Text = "lblProductName";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(35, 122);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(52, 13);
            this.lblVersion.TabIndex = 1;
            this.lblVersion.Text = "lblVersion";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Location = new System.Drawing.Point(35, 141);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(61, 13);
            this.lblCopyright.TabIndex = 2;
            this.lblCopyright.Text = "lblCopyright";
            // 
            // lblEMail
            // 
            this.lblEMail.AutoSize = true;
            this.lblEMail.Location = new System.Drawing.Point(34, 179);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new System.Drawing.Size(43, 13);
            this.lblEMail.TabIndex = 4;
            this.lblEMail.Text = "lblEMail";
            // 
            // lblInternet
            // 
            this.lblInternet.AutoSize = true;
            this.lblInternet.Location = new System.Drawing.Point(34, 200);
            this.lblInternet.Name = "lblInternet";
            this.lblInternet.Size = new System.Drawing.Size(53, 13);
            this.lblInternet.TabIndex = 5;
            this.lblInternet.Text = "lblInternet";
            // 
            // lblEMailAddress
            // 
            this.lblEMailAddress.AutoSize = true;
            this.lblEMailAddress.Location = new System.Drawing.Point(138, 179);
            this.lblEMailAddress.Name = "lblEMailAddress";
            this.lblEMailAddress.Size = new System.Drawing.Size(81, 13);
            this.lblEMailAddress.TabIndex = 9;
            this.lblEMailAddress.Text = "lblEMailAddress";
            // 
            // lnkInternetAddress
            // 
            this.lnkInternetAddress.AutoSize = true;
            this.lnkInternetAddress.Location = new System.Drawing.Point(138, 200);
            this.lnkInternetAddress.Name = "lnkInternetAddress";
            this.lnkInternetAddress.Size = new System.Drawing.Size(95, 13);
            this.lnkInternetAddress.TabIndex = 10;
            this.lnkInternetAddress.TabStop = true;
            this.lnkInternetAddress.Text = "lnkInternetAddress";
            this.lnkInternetAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkInternetAddress_LinkClicked);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(308, 245);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(94, 23);
            this.cmdOK.TabIndex = 11;
            this.cmdOK.Text = "cmdOK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // pbxCaption
            // 
            this.pbxCaption.Image = ((System.Drawing.Image)(resources.GetObject("pbxCaption.Image")));
            this.pbxCaption.InitialImage = null;
            this.pbxCaption.Location = new System.Drawing.Point(-1, -1);
            this.pbxCaption.Name = "pbxCaption";
            this.pbxCaption.Size = new System.Drawing.Size(415, 76);
            this.pbxCaption.TabIndex = 15;
            this.pbxCaption.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(285, 176);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(115, 39);
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            // 
            // FormAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 279);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.pbxCaption);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lnkInternetAddress);
            this.Controls.Add(this.lblEMailAddress);
            this.Controls.Add(this.lblInternet);
            this.Controls.Add(this.lblEMail);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblProductName);
            this.Name = "FormAbout";
            this.Text = "FormAbout";
            ((System.ComponentModel.ISupportInitialize)(this.pbxCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblProductName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label lblEMail;
		private System.Windows.Forms.Label lblInternet;
		private System.Windows.Forms.Label lblEMailAddress;
		private System.Windows.Forms.LinkLabel lnkInternetAddress;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.PictureBox pbxCaption;
		private System.Windows.Forms.PictureBox pictureBox1;
	}
}
