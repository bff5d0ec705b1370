/*
 * Keeps an in-memory list of Secret entries and stores them in one password-protected file.
 * LoadDatabase checks a plain signature and version byte and reads the name. It then asks the
 * caller for the password and accepts it only if the stored encrypted signature decrypts back to
 * the signature. After that it reads records until the end of the stream. SaveDatabase writes the
 * same layout, using the Encryption object and file name set by LoadDatabase, so LoadDatabase must
 * run first.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using BelmeDex.SmartIO;

namespace SmartSafe
{
    public class Secrets
    {
        /// <summary>
        /// Magic bytes written in plain at the start of the file and, encrypted, right after the
        /// name; the encrypted copy is how a password is verified.
        /// </summary>
        private static byte[] SIGNATURE = { 0xEF, 0xFE, 0xB, 0xEF, 0xFE };
        private static byte VERSION = 1;
        
        private Encryption encryption;
        
        private Collection<Secret> secrets;

        private string filename = "";
        private string _name = "";

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Next ID to hand out; IDs are never reused after Delete, and LoadDatabase resets this to
        /// 1, so records get IDs 1, 2, 3 in file order.
        /// </summary>
        private int nextId = 1;

        /// <summary>
        /// Takes the prompt text and returns the password bytes; if it returns null, LoadDatabase
        /// ends the process.
        /// </summary>
        public delegate byte[] getPassword(string query);
        
        public Secrets()
        {
            secrets = new Collection<Secret>();
        }

        public Secret New()
        {
            Secret s = new Secret(nextId);
            secrets.Add(s);
            nextId++;
            return s;
        }

        /// <summary>
        /// Numbers the entry the same way New does, but takes the fields up front.
        /// </summary>
        protected void Insert(string title, string category, string secretString, bool visible)
        {
            secrets.Add(new Secret(nextId, title, category, secretString, visible));
            nextId += 1;
        }

        /// <summary>
        /// Linear search by ID; returns null rather than throwing when nothing matches.
        /// </summary>
        public Secret Get(int id)
        {
            foreach (Secret s in secrets)
            {
                if (s.ID == id) return s;
            }
            return null;
        }

        /// <summary>
        /// Returns right after Remove so the foreach does not continue over the changed collection;
        /// an unknown ID throws.
        /// </summary>
        public void Delete(int id)
        {
            foreach (Secret s in secrets)
            {
                if (s.ID == id)
                {
                    secrets.Remove(s);
                    return;
                }
            }
            throw(new Exception("Nothing deleted"));
        }

        /// <summary>
        /// Returns the live collection itself, so entries added here bypass nextId numbering.
        /// </summary>
        public Collection<Secret> getAll()
        {
            return secrets;
        }

        public void LoadDatabase(string filename, getPassword getPassword)
        {
            this.filename = filename;

            // The file name is stored before this check, so a later SaveDatabase targets it even
            // if loading fails.
            if (!File.Exists(filename)) throw (new Exception("File does not exist"));

            // A load replaces the list rather than appending to it.
            secrets.Clear();
            nextId = 1;

            using (Stream SafeStream = File.OpenRead(filename))
            {
                SmartIO IO = new SmartIO(SafeStream);

                byte[] FileSignature = IO.ReadByteArray(SIGNATURE.Length);
                for (int i = 0; i < SIGNATURE.Length; i++)
                {
                    if (SIGNATURE[i] != FileSignature[i]) throw (new IncorrectSignatureException());
                }

                byte FileVersion = IO.ReadByte();
                if (FileVersion != VERSION) throw (new IncorrectVersionException());

                _name = IO.ReadString();

                byte[] EncryptedSIGNATURE = IO.ReadByteArray();
                byte[] passwd = getPassword(String.Format("Database name: {0}. Please enter the master password.", _name));
                // A null password ends the whole process with exit code 1 instead of throwing.
                if (passwd == null) Environment.Exit(1);

                encryption = new Encryption(passwd, passwd);
                byte[] DecryptedSIGNATURE = encryption.DecryptToByteArray(EncryptedSIGNATURE);

                // The stored signature, decrypted with the supplied password, must match the five
                // signature bytes; any mismatch counts as a wrong password.
                for (int i = 0; i < SIGNATURE.Length; i++)
                {
                    if (SIGNATURE[i] != DecryptedSIGNATURE[i]) throw (new WrongPasswordException());
                }

                // Records have no count and run to end of file. Each record is title, category,
                // one visibility byte (1 means visible, anything else hidden) and secret. This is
                // the order SaveDatabase writes them in.
                while (SafeStream.Position < SafeStream.Length)
                {
                    Secret secret = New();
                    secret.Title = encryption.Decrypt(IO.ReadByteArray());
                    secret.Category = encryption.Decrypt(IO.ReadByteArray());
                    secret.Visible = (IO.ReadByte() == 1);
                    secret.SecretString = encryption.Decrypt(IO.ReadByteArray());
                }
            }
        }

        public void SaveDatabase()
        {
            // Builds the whole file in memory first, so the old file is deleted only after every
            // record has been encrypted.
            MemoryStream SafeStream = new MemoryStream();
            SmartIO IO = new SmartIO(SafeStream);

            IO.Write(SIGNATURE);
            IO.Write(VERSION);
            IO.Write(_name);

            byte[] SIG = encryption.Encrypt(SIGNATURE);
            IO.Write(SIG, (short)SIG.Length);

            foreach (Secret s in secrets)
            {
                // Encrypted fields are written with their length cast to short, in the same order
                // LoadDatabase reads them.
                byte[] encrypted = encryption.Encrypt(s.Title);
                IO.Write(encrypted, (short)encrypted.Length);
                encrypted = encryption.Encrypt(s.Category);
                IO.Write(encrypted, (short)encrypted.Length);
                IO.Write( (byte)(s.Visible?1:0));
                encrypted = encryption.Encrypt(s.SecretString);
                IO.Write(encrypted, (short)encrypted.Length);
            }

            // MemoryStream.ToArray still returns the buffer after Close.
            SafeStream.Close();
            File.Delete(filename);
            File.WriteAllBytes(filename, SafeStream.ToArray());
        }

        public void setPassword(byte[] oldPassword, byte[] newPassword)
        {
            // Both passwords must be exactly 16 bytes. The old one must match the current key; the
            // database is then rewritten under the new one.
            if ((oldPassword.Length != 16) || (newPassword.Length != 16)) throw (new Exception("Old and new passwords must be byte[16]"));
            if (!encryption.MatchKey(oldPassword)) throw new WrongPasswordException();
            encryption = new Encryption(newPassword, newPassword);
            SaveDatabase();
        }

        public static void CreateNewDatabase(string filename, string name, byte[] passwd)
        {
            // Refuses to overwrite an existing file. The new file gets the same header
            // SaveDatabase writes, with no records, so loading it yields an empty list.
            if (File.Exists(filename)) throw (new Exception("File already exists"));
            if (passwd.Length != 16) throw (new Exception("Password length is incorrect (should be byte[16])"));

            Stream SafeStream = File.OpenWrite(filename);
            SmartIO IO = new SmartIO(SafeStream);

            Encryption encryption = new Encryption(passwd, passwd);

            IO.Write(SIGNATURE);
            IO.Write(VERSION);
            IO.Write(name);
            byte[] SIG = encryption.Encrypt(SIGNATURE);
            IO.Write(SIG, (short)SIG.Length);

            SafeStream.Close();

            
        }
    }

    /// <summary>
    /// Thrown by LoadDatabase for a bad signature or version, and by LoadDatabase and setPassword
    /// for a wrong password.
    /// </summary>
    public class IncorrectSignatureException : Exception { public IncorrectSignatureException() { } }
    public class IncorrectVersionException : Exception { public IncorrectVersionException() { } }
    public class WrongPasswordException : Exception { public WrongPasswordException() { } }
}
