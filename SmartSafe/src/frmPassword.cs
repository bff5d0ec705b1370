/*
 * Modal password prompt whose Ask method returns the typed password already turned into a key by
 * MakeKey, or null when the dialog is cancelled, so callers get a key rather than the text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SmartSafe
{
    public class frmPassword : Form
    {
        private Label lblQuery;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public frmPassword(string query)
        {
            InitializeComponent();
            lblQuery.Text = query;
        }

        public static byte[] Ask(string query)
        {
            frmPassword dlg = new frmPassword(query);
            if (dlg.ShowDialog() != DialogResult.OK) return null;
            return Encryption.MakeKey(dlg.txtPassword.Text);
        }

        private void InitializeComponent()
        {
            this.lblQuery = new Label();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblQuery
            // 
            this.lblQuery.Location = new Point(12, 9);
            this.lblQuery.Name = "lblQuery";
            this.lblQuery.Size = new Size(266, 40);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(12, 52);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(266, 20);
            this.txtPassword.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(122, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(203, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // frmPassword
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(290, 115);
            this.Controls.Add(this.lblQuery);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmPassword";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SmartSafe";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
