/*
 * Dialog for choosing a serial port from the ports the system reports, preselecting the name saved
 * in settings. Accepting disconnects the current adapter, stores the chosen name and reconnects,
 * with a warning if the reconnect fails. If no ports exist, a warning appears during construction,
 * and UpdateControls disables the list and the accept button so only cancel remains.
 */
using System;
using System.Data;
using System.IO.Ports;
using VallaTor;
using System.Text;
using System.Windows.Forms;

namespace AchatOC
{
    public partial class FormInterface : Form
    {
        /// <summary>
        /// Set only when no serial ports were found; UpdateControls reads it to disable input.
        /// </summary>
        private bool m_bErr = false;

        public FormInterface()
        {
            InitializeComponent();

            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;

            this.Text = Program.g_resMan.GetString("strSettingsInterfaceCaption");
            lblInterfaceNote.Text = Program.g_resMan.GetString("strSettingsInterfaceNote");
            cmdAccept.Text = Program.g_resMan.GetString("strCommonOK");
            cmdCancel.Text = Program.g_resMan.GetString("strCommonCancel");

            cmbCOMPorts.DropDownStyle = ComboBoxStyle.DropDownList;
            string[] portnames = SerialPort.GetPortNames();
            foreach (string n in portnames)
            {
                cmbCOMPorts.Items.Add(n);
            }

            // This warning shows during construction, before the dialog itself appears.
            if (cmbCOMPorts.Items.Count == 0)
            {
                m_bErr = true;
                MessageBox.Show(Program.g_resMan.GetString("strErrNoCOMPort"), Program.g_resMan.GetString("strMsgBoxError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // indx counts items until one equals the saved name: with ports COM1 and COM3 and
                // COM3 saved, it stops at 1. With no match, the first port is selected.
                int indx = 0;
                bool bfound = false;
                foreach (string s in cmbCOMPorts.Items)
                {
                    if (s == Properties.Settings.Default.strLastCOMPort)
                    {
                        bfound = true;
                        break;
                    }
                    indx++;
                }
                if (bfound)
                {
                    cmbCOMPorts.SelectedIndex = indx;
                }
                else
                {
                    cmbCOMPorts.SelectedIndex = 0;
                }
            }

            // These tab indexes replace the ones set in InitializeComponent.
            cmbCOMPorts.TabIndex = 0;
            cmdAccept.TabIndex = 1;
            cmdCancel.TabIndex = 2;

            UpdateControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void cmdAccept_Click(object sender, EventArgs e)
        {
            // The setting is written between disconnect and connect, so the reconnect attempt
            // comes after the new name is stored.
            Program.g_curAdapter.TunnelDEVDisconnect();

            Properties.Settings.Default.strLastCOMPort = cmbCOMPorts.Items[cmbCOMPorts.SelectedIndex].ToString();

            if (Program.g_curAdapter.TunnelDEVConnect() == false)
            {
                string s = "";
                s = string.Format(Program.g_resMan.GetString("strErrOpenCOMPort"), Environment.NewLine);
                MessageBox.Show(s, Program.g_resMan.GetString("strMsgBoxError"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The dialog closes whether or not the connect succeeded.
            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Always returns true, and only ever disables controls, never re-enables them.
        /// </summary>
        private bool UpdateControls()
        {
            if (m_bErr)
            {
                cmbCOMPorts.Enabled = false;
                cmdAccept.Enabled = false;
            }
            return true;
        }
    }
}
