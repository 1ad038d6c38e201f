using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Resources;

namespace AchatOC
{
	public partial class FormAbout : Form
	{
		private const string m_strWTWURL = "http://www.labinstruments.example";

		public FormAbout()
		{
			InitializeComponent();

			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			// CenterParent only takes effect when the dialog is shown with ShowDialog and an
			// owner.
			this.StartPosition = FormStartPosition.CenterParent;
			
			// ProductName comes from the assembly's product attribute.
			this.Text = Program.g_resMan.GetString("strAboutCaption") + " " + this.ProductName;

			this.lblProductName.Text = this.ProductName;
			this.lblVersion.Text = Program.g_resMan.GetString("strAboutSoftVersion") + " " + AssemblyVersion;
			this.lblCopyright.Text = AssemblyCopyright;
			this.lblEMail.Text = Program.g_resMan.GetString("strAboutEMail") + ":";
			this.lblEMailAddress.Text = "info@labinstruments.example";
			this.lblInternet.Text = Program.g_resMan.GetString("strAboutInternet") + ":";
			this.lnkInternetAddress.Text = m_strWTWURL;
			this.cmdOK.Text = Program.g_resMan.GetString("strCommonOK");

		}

		/// <summary> 
		/// Gets the product name of the assembly.
		/// </summary>
		public string AssemblyProductName
		{
			get { return this.ProductName; }
		}

		/// <summary> 
		/// Gets the version of the assembly.
		/// </summary>
		public string AssemblyVersion
		{
			get 	{	return Assembly.GetExecutingAssembly().GetName().Version.ToString();		}
		}

		/// <summary> 
		/// Gets the copyright information for the product.
		/// </summary>
		public string AssemblyCopyright
		{
			get 
			{
				// Get all Copyright attributes on this assembly
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				// If there aren't any Copyright attributes, return an empty string
				if (attributes.Length == 0)
					return "";
				// Otherwise, the object is returned.
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}

		/// <summary> 
		/// Gets the company information for the product.
		/// </summary>
		public string AssemblyCompany
		{
			get
			{
				// Get all Company attributes on this assembly
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				// If there aren't any Company attributes, return an empty string
				if (attributes.Length == 0)
					return "";
				// Otherwise, the object is returned.
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}
		
		private void cmdOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void lnkInternetAddress_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try 
			{
				// The link is marked visited before launching, so it stays marked even if the
				// start fails.
				this.lnkInternetAddress.LinkVisited = true;
				// Opens the URL through the shell's default handler. Failures are reported in a
				// message box and not rethrown.
				System.Diagnostics.Process.Start(m_strWTWURL);
			}
			catch (Exception ex) 
			{
				string strMsg;
				strMsg = Program.g_resMan.GetString("strErrURL") + Environment.NewLine + ex.Message;
				MessageBox.Show(strMsg, Program.g_resMan.GetString("strMsgBoxError"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
	}
}
