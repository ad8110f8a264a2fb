/*
 * Edits the server, database and login fields of a DatabaseConfig. The constructor copies the
 * current values into the text boxes. OK writes them back to the object held in _dbConfig, trimmed
 * except for the password. The button's own DialogResult then closes the form; Cancel writes
 * nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RuchTowarow
{
	/// <summary>
	/// Ustawienia połączenia z bazą danych Subiekta GT
	/// </summary>
	public class frmSQLServerConf : Form
	{
		private DatabaseConfig _dbConfig;

		private TextBox txtDataSource;
		private TextBox txtDatabase;
		private CheckBox chIntegratedSecurity;
		private TextBox txtUser;
		private TextBox txtPassword;
		private Button cmdOK;
		private Button cmdCancel;

		public frmSQLServerConf(ref DatabaseConfig dbConfig)
		{
			InitializeComponent();

			_dbConfig = dbConfig;
			txtDataSource.Text = _dbConfig.DataSource;
			txtDatabase.Text = _dbConfig.Database;
			// The CheckedChanged handler is already attached, so a true value here disables the
			// login fields; false fires no event and leaves them enabled.
			chIntegratedSecurity.Checked = _dbConfig.IntegratedSecurity;
			txtUser.Text = _dbConfig.User;
			txtPassword.Text = _dbConfig.Password;
		}

		private void ChIntegratedSecurityCheckedChanged(object sender, EventArgs e)
		{
			txtUser.Enabled = txtPassword.Enabled = !chIntegratedSecurity.Checked;
		}

		private void CmdOKClick(object sender, EventArgs e)
		{
			_dbConfig.DataSource = txtDataSource.Text.Trim();
			_dbConfig.Database = txtDatabase.Text.Trim();
			_dbConfig.IntegratedSecurity = chIntegratedSecurity.Checked;
			_dbConfig.User = txtUser.Text.Trim();
			// The password is not trimmed, so leading and trailing spaces are kept.
			_dbConfig.Password = txtPassword.Text;
		}

		/// <summary>
		/// The label sits 3 pixels below the box top so that the two texts line up.
		/// </summary>
		private TextBox AddField(string A_strLabel, int A_nTop)
		{
			Label label = new Label();
			label.Location = new Point(12, A_nTop + 3);
			label.Size = new Size(110, 20);
			label.Text = A_strLabel;
			Controls.Add(label);

			TextBox text = new TextBox();
			text.Location = new Point(125, A_nTop);
			text.Size = new Size(200, 20);
			Controls.Add(text);
			return text;
		}

		private void InitializeComponent()
		{
			this.txtDataSource = AddField("Serwer:", 12);
			this.txtDatabase = AddField("Baza danych:", 38);
			this.chIntegratedSecurity = new CheckBox();
			this.chIntegratedSecurity.Location = new Point(125, 64);
			this.chIntegratedSecurity.Size = new Size(200, 20);
			this.chIntegratedSecurity.Text = "Uwierzytelnianie Windows";
			this.chIntegratedSecurity.CheckedChanged += new EventHandler(this.ChIntegratedSecurityCheckedChanged);
			this.Controls.Add(this.chIntegratedSecurity);
			this.txtUser = AddField("Użytkownik:", 90);
			this.txtPassword = AddField("Hasło:", 116);
			this.txtPassword.PasswordChar = '*';

			this.cmdOK = new Button();
			this.cmdOK.DialogResult = DialogResult.OK;
			this.cmdOK.Location = new Point(169, 150);
			this.cmdOK.Size = new Size(75, 23);
			this.cmdOK.Text = "&OK";
			this.cmdOK.Click += new EventHandler(this.CmdOKClick);
			this.Controls.Add(this.cmdOK);

			this.cmdCancel = new Button();
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdCancel.Location = new Point(250, 150);
			this.cmdCancel.Size = new Size(75, 23);
			this.cmdCancel.Text = "&Anuluj";
			this.Controls.Add(this.cmdCancel);

			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(340, 185);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSQLServerConf";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Połączenie z bazą danych Subiekta GT";
		}
	}
}
