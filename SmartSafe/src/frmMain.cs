/*
 * Shows an opened database's secrets in a grid bound through a BindingSource to the collection
 * from getAll. Adding, deleting and editing a cell each save the whole database at once, and the
 * master password change goes through setPassword, which checks the old key. Secret strings of
 * entries whose Visible flag is false are masked at display time only.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SmartSafe
{
    public class frmMain : Form
    {
        private Secrets secrets;

        private DataGridView dgvSecrets;
        private BindingSource bsSecrets;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnPassword;

        public frmMain(Secrets secrets)
        {
            this.secrets = secrets;
            InitializeComponent();
            this.bsSecrets.DataSource = secrets.getAll();
            this.Text = secrets.Name;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            secrets.New();
            // Secrets changed the collection behind the binding source, so the grid is refreshed
            // before saving.
            bsSecrets.ResetBindings(false);
            secrets.SaveDatabase();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (bsSecrets.Current == null) return;

            secrets.Delete(((Secret)bsSecrets.Current).ID);
            bsSecrets.ResetBindings(false);
            secrets.SaveDatabase();
        }

        private void btnPassword_Click(object sender, EventArgs e)
        {
            byte[] oldPassword = frmPassword.Ask("Please enter the old master password.");
            // The new password is asked only if the old one was given; cancelling either prompt
            // changes nothing.
            byte[] newPassword = (oldPassword == null) ? null : frmPassword.Ask("Please enter the new master password.");
            if (newPassword == null) return;

            try
            {
                secrets.setPassword(oldPassword, newPassword);
            }
            catch (WrongPasswordException)
            {
                MessageBox.Show("The old master password is wrong.", "SmartSafe");
            }
        }

        private void dgvSecrets_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Repaints the row so an edited Visible flag updates the mask at once.
            dgvSecrets.InvalidateRow(e.RowIndex);
            secrets.SaveDatabase();
        }

        private void dgvSecrets_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dgvSecrets.Columns[e.ColumnIndex].DataPropertyName == "SecretString" && !((Secret)bsSecrets[e.RowIndex]).Visible)
            {
                e.Value = "********";
            }
        }

        private void InitializeComponent()
        {
            this.dgvSecrets = new DataGridView();
            this.bsSecrets = new BindingSource();
            this.btnAdd = new Button();
            this.btnDelete = new Button();
            this.btnPassword = new Button();
            this.SuspendLayout();
            // 
            // dgvSecrets
            // 
            this.dgvSecrets.AllowUserToAddRows = false;
            this.dgvSecrets.AllowUserToDeleteRows = false;
            this.dgvSecrets.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvSecrets.DataSource = this.bsSecrets;
            this.dgvSecrets.Location = new Point(12, 12);
            this.dgvSecrets.Name = "dgvSecrets";
            this.dgvSecrets.Size = new Size(560, 300);
            this.dgvSecrets.TabIndex = 0;
            this.dgvSecrets.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvSecrets_CellFormatting);
            this.dgvSecrets.CellValueChanged += new DataGridViewCellEventHandler(this.dgvSecrets_CellValueChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAdd.Location = new Point(12, 318);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(100, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add secret";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnDelete.Location = new Point(118, 318);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(100, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete secret";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnPassword
            // 
            this.btnPassword.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPassword.Location = new Point(422, 318);
            this.btnPassword.Name = "btnPassword";
            this.btnPassword.Size = new Size(150, 23);
            this.btnPassword.TabIndex = 3;
            this.btnPassword.Text = "Change master password";
            this.btnPassword.Click += new EventHandler(this.btnPassword_Click);
            // 
            // frmMain
            // 
            this.ClientSize = new Size(584, 353);
            this.Controls.Add(this.dgvSecrets);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnPassword);
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
