/*
 * Tests the database life cycle on fresh temporary files keyed with the password "master": opening
 * with right and wrong keys, saving and reloading secrets, changing the master password, refusing
 * foreign files, and the startup and main windows. Each load supplies the key through a callback
 * instead of the password dialog, so the tests need no input.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SmartSafe.Tests
{
    public class SmartSafeTests
    {
        private static readonly byte[] Key = Encryption.MakeKey("master");

        private static string NewDatabase()
        {
            // A new GUID name per call keeps tests from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ssd");
            Secrets.CreateNewDatabase(file, "Home", Key);
            return file;
        }

        private static Secrets Open(string file, byte[] key)
        {
            Secrets secrets = new Secrets();
            // The callback ignores its query text and returns the given key.
            secrets.LoadDatabase(file, query => key);
            return secrets;
        }

        [Fact]
        public void NewDatabaseOpensOnlyWithItsKey()
        {
            string file = NewDatabase();

            Assert.Equal("Home", Open(file, Key).Name);
            Assert.Throws<WrongPasswordException>(() => Open(file, Encryption.MakeKey("other")));
            // Creating a database over an existing file throws.
            Assert.Throws<Exception>(() => Secrets.CreateNewDatabase(file, "Again", Key));
        }

        [Fact]
        public void SecretsAreSavedAndLoadedBack()
        {
            string file = NewDatabase();
            Secrets secrets = Open(file, Key);
            Secret mail = secrets.New();
            mail.Title = "Mail";
            mail.Category = "Web";
            mail.SecretString = "pä55";
            secrets.New().Visible = false;
            Secret temp = secrets.New();
            secrets.Delete(temp.ID);
            // A second delete of the same ID throws.
            Assert.Throws<Exception>(() => secrets.Delete(temp.ID));
            secrets.SaveDatabase();

            Collection<Secret> loaded = Open(file, Key).getAll();
            // The deleted secret is gone, leaving the other two with the mail entry first, and a
            // secret whose Visible was never set loads as visible.
            Assert.Equal(2, loaded.Count);
            Assert.Equal(new object[] { "Mail", "Web", "pä55", true }, new object[] { loaded[0].Title, loaded[0].Category, loaded[0].SecretString, loaded[0].Visible });
            Assert.False(loaded[1].Visible);

            mail.SecretString = new string('x', 40000);
            // A 40000-character secret makes saving throw, and the file still holds the two
            // secrets saved before.
            Assert.Throws<ArgumentOutOfRangeException>(() => secrets.SaveDatabase());
            Assert.Equal(2, Open(file, Key).getAll().Count);
        }

        [Fact]
        public void ChangedPasswordOpensOnlyWithTheNewKey()
        {
            string file = NewDatabase();
            byte[] newKey = Encryption.MakeKey("new");
            Secrets secrets = Open(file, Key);

            // A wrong old key is refused, leaving the key unchanged for the next call.
            Assert.Throws<WrongPasswordException>(() => secrets.setPassword(newKey, newKey));
            secrets.setPassword(Key, newKey);
            Assert.Equal("Home", Open(file, newKey).Name);
            Assert.Throws<WrongPasswordException>(() => Open(file, Key));
        }

        [Fact]
        public void FileThatIsNoVersion1DatabaseIsRefused()
        {
            string notDatabase = NewDatabase();
            // Text in place of a database fails the signature check.
            File.WriteAllText(notDatabase, "no database");
            Assert.Throws<IncorrectSignatureException>(() => Open(notDatabase, Key));

            string otherVersion = NewDatabase();
            byte[] data = File.ReadAllBytes(otherVersion);
            // Altering byte 5 of a valid file makes it report a different version.
            data[5] = 2;
            File.WriteAllBytes(otherVersion, data);
            Assert.Throws<IncorrectVersionException>(() => Open(otherVersion, Key));
        }

        [Fact]
        public void StartupOffersTheRecentDatabase()
        {
            string file = NewDatabase();
            // Set without Save, which is enough for a new startup form to read them.
            Properties.Settings.Default.RecentFilename = file;
            Properties.Settings.Default.RecentDBName = "Home";
            frmStartup startup = new frmStartup();
            startup.Show();

            Button recent = (Button)startup.Controls.Find("btnRecent", true)[0];
            Assert.True(recent.Enabled);
            Assert.Equal("Open recent database: Home", recent.Text);
            // The recent button closes startup with OK and exposes the remembered file name.
            recent.PerformClick();
            Assert.Equal(DialogResult.OK, startup.DialogResult);
            Assert.Equal(file, startup.FileName);
        }

        [Fact]
        public void MainWindowMasksHiddenSecretsAndSavesAddAndDelete()
        {
            string file = NewDatabase();
            Secrets secrets = Open(file, Key);
            // A hidden secret must show as asterisks in its SecretString cell.
            secrets.New().Visible = false;
            frmMain main = new frmMain(secrets);
            main.Show();

            DataGridView grid = (DataGridView)main.Controls.Find("dgvSecrets", true)[0];
            Assert.Equal("********", grid.Rows[0].Cells["SecretString"].FormattedValue);
            ((Button)main.Controls.Find("btnAdd", true)[0]).PerformClick();
            // Add and delete each save at once, so reopening the file shows two and then one
            // secret.
            Assert.Equal(2, Open(file, Key).getAll().Count);
            ((Button)main.Controls.Find("btnDelete", true)[0]).PerformClick();
            Assert.Single(Open(file, Key).getAll());
            main.Close();
        }
    }
}
