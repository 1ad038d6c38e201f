namespace AchatOC
{
    partial class FormInterface
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button cmdAccept;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label lblInterfaceNote;
        private System.Windows.Forms.ComboBox cmbCOMPorts;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.cmdAccept = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblInterfaceNote = new System.Windows.Forms.Label();
            this.cmbCOMPorts = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cmdAccept
            // 
            this.cmdAccept.Location = new System.Drawing.Point(30, 134);
            this.cmdAccept.Name = "cmdAccept";
            this.cmdAccept.Size = new System.Drawing.Size(94, 23);
            this.cmdAccept.TabIndex = 12;
            this.cmdAccept.Text = "cmdAccept";
            this.cmdAccept.UseVisualStyleBackColor = true;
            this.cmdAccept.Click += new System.EventHandler(this.cmdAccept_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(190, 134);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(94, 23);
            this.cmdCancel.TabIndex = 13;
            this.cmdCancel.Text = "cmdCancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lblInterfaceNote
            // 
            this.lblInterfaceNote.AutoSize = true;
            this.lblInterfaceNote.Location = new System.Drawing.Point(27, 32);
            this.lblInterfaceNote.Name = "lblInterfaceNote";
            this.lblInterfaceNote.Size = new System.Drawing.Size(82, 13);
            this.lblInterfaceNote.TabIndex = 14;
            this.lblInterfaceNote.Text = "lblInterfaceNote";
            // 
            // cmbCOMPorts
            // 
            this.cmbCOMPorts.FormattingEnabled = true;
            this.cmbCOMPorts.Location = new System.Drawing.Point(30, 65);
            this.cmbCOMPorts.Name = "cmbCOMPorts";
            this.cmbCOMPorts.Size = new System.Drawing.Size(94, 21);
            this.cmbCOMPorts.TabIndex = 15;
            // 
            // FormInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 172);
            this.Controls.Add(this.cmbCOMPorts);
            this.Controls.Add(this.lblInterfaceNote);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdAccept);
            this.Name = "FormInterface";
            this.Text = "FormInterface";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
