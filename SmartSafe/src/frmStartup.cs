/*
 * Shows a fixed-size startup window where the user chooses a database file, and reports that
 * choice to the caller. Opening a file through the file dialog, or through the recent-database
 * button, stores the path and closes the window with DialogResult.OK; the caller then reads
 * FileName. Create shows a separate dialog but leaves this window open. Close exits the whole
 * application.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SmartSafe
{
    public class frmStartup : Form
    {
        /// <summary>
        /// Stays null unless an open action succeeds, so FileName returns null after any other
        /// exit.
        /// </summary>
        private string _filename;

        private IContainer components;
        private Button btnCreate;
        private Button btnOpen;
        private Button btnRecent;
        private Button btnClose;
        private Label label1;
        private Label label2;
        private LinkLabel lnkLink;
        private OpenFileDialog dlgOpen;

        public frmStartup()
        {
            InitializeComponent();

            // The recent button starts disabled and is enabled only when the saved path still
            // exists on disk.
            if (File.Exists(Properties.Settings.Default.RecentFilename))
            {
                btnRecent.Text = "Open recent database: " + Properties.Settings.Default.RecentDBName;
                btnRecent.Enabled = true;
            }
        }

        private void lnkLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://belmedex.example/");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                _filename = dlgOpen.FileName;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        public string FileName
        {
            get { return _filename; }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            frmNewDatabase dlg = new frmNewDatabase();
            dlg.ShowDialog();
            // The dialog's result is discarded and this form stays open.
            dlg.Dispose();
        }

        private void btnRecent_Click(object sender, EventArgs e)
        {
            // The path is not rechecked here; the button is only enabled after the constructor's
            // existence check.
            _filename = Properties.Settings.Default.RecentFilename;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnRecent = new Button();
            this.btnOpen = new Button();
            this.btnCreate = new Button();
            this.btnClose = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.lnkLink = new LinkLabel();
            this.dlgOpen = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // btnRecent
            // 
            this.btnRecent.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnRecent.Enabled = false;
            this.btnRecent.Image = Properties.Resources.lightning;
            this.btnRecent.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnRecent.Location = new Point(12, 156);
            this.btnRecent.Name = "btnRecent";
            this.btnRecent.Padding = new Padding(5, 0, 0, 0);
            this.btnRecent.Size = new Size(266, 29);
            this.btnRecent.TabIndex = 2;
            this.btnRecent.Text = "Open recent";
            this.btnRecent.TextAlign = ContentAlignment.MiddleLeft;
            this.btnRecent.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnRecent.UseVisualStyleBackColor = true;
            this.btnRecent.Click += new EventHandler(this.btnRecent_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnOpen.Image = Properties.Resources.key;
            this.btnOpen.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOpen.Location = new Point(12, 121);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Padding = new Padding(5, 0, 0, 0);
            this.btnOpen.Size = new Size(266, 29);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "Open database";
            this.btnOpen.TextAlign = ContentAlignment.MiddleLeft;
            this.btnOpen.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnCreate.Image = Properties.Resources.add;
            this.btnCreate.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnCreate.Location = new Point(12, 86);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Padding = new Padding(5, 0, 0, 0);
            this.btnCreate.Size = new Size(266, 29);
            this.btnCreate.TabIndex = 0;
            this.btnCreate.Text = "Create new database";
            this.btnCreate.TextAlign = ContentAlignment.MiddleLeft;
            this.btnCreate.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Image = Properties.Resources.delete;
            this.btnClose.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnClose.Location = new Point(12, 191);
            this.btnClose.Name = "btnClose";
            this.btnClose.Padding = new Padding(5, 0, 0, 0);
            this.btnClose.Size = new Size(266, 29);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.TextAlign = ContentAlignment.MiddleLeft;
            this.btnClose.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(136, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(142, 31);
            this.label1.TabIndex = 5;
            this.label1.Text = "SmartSafe";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(173, 40);
            this.label2.Name = "label2";
            this.label2.Size = new Size(105, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "BelmeDex Software";
            // 
            // lnkLink
            // 
            this.lnkLink.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lnkLink.AutoSize = true;
            this.lnkLink.Location = new Point(202, 53);
            this.lnkLink.Name = "lnkLink";
            this.lnkLink.Size = new Size(76, 13);
            this.lnkLink.TabIndex = 4;
            this.lnkLink.TabStop = true;
            this.lnkLink.Text = "belmedex.example";
            this.lnkLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkLink_LinkClicked);
            // 
            // dlgOpen
            // 
            this.dlgOpen.Filter = "SmartSafe Database (*.ssd)|*.ssd|All Files|*.*";
            // 
            // frmStartup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(290, 232);
            this.Controls.Add(this.lnkLink);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRecent);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnCreate);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(298, 266);
            this.MinimumSize = new Size(298, 266);
            this.Name = "frmStartup";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SmartSafe";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
