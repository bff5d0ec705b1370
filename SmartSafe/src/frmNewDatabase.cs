/*
 * Collects a database name and master password, asks for a file on OK, and creates the database
 * there with the password's key from MakeKey; on success the dialog closes with OK, and on failure
 * it shows the error and stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SmartSafe
{
    public class frmNewDatabase : Form
    {
        private Label lblName;
        private TextBox txtName;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;
        private SaveFileDialog dlgSave;

        public frmNewDatabase()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dlgSave.ShowDialog() != DialogResult.OK) return;

            try
            {
                Secrets.CreateNewDatabase(dlgSave.FileName, txtName.Text, Encryption.MakeKey(txtPassword.Text));
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "SmartSafe");
            }
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.dlgSave = new SaveFileDialog();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Database name:";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(110, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(168, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(12, 41);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Master password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(110, 38);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(168, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(122, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(203, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // dlgSave
            // 
            this.dlgSave.Filter = "SmartSafe Database (*.ssd)|*.ssd|All Files|*.*";
            this.dlgSave.OverwritePrompt = false;
            // 
            // frmNewDatabase
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(290, 105);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmNewDatabase";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Create new database";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
