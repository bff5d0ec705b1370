/*
 * Holds one stored entry: a numeric ID fixed at construction, plus an editable title, category,
 * secret text and visibility flag. The ID has no setter, so an entry keeps the number its owner
 * gave it.
 */
namespace SmartSafe
{
    public class Secret
    {
        private int _id = 0;
        private string _title = "";
        private string _category = "";
        private string _secret = "";
        private bool _visible = true;

        /// <summary>
        /// Starts a blank, visible entry; Secrets.New uses this, and LoadDatabase then fills in the
        /// fields.
        /// </summary>
        public Secret(int id)
        {
            _id = id;
            _title = "";
            _category = "";
            _secret = "";
            _visible = true;
        }

        public Secret(int id, string Title, string Category, string SecretString, bool Visible)
        {
            _id = id;
            _title = Title;
            _category = Category;
            _secret = SecretString;
            _visible = Visible;
        }

        public int ID
        {
            get
            {
                return _id;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }

        }

        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }

        public string SecretString
        {
            get
            {
                return _secret;
            }
            set
            {
                _secret = value;
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }

        /// <summary>
        /// True only when the title, category and secret are all the empty string. Visible is
        /// ignored, so a hidden blank entry still counts as empty, and any null field makes this
        /// false.
        /// </summary>
        public bool isEmpty()
        {
            if ((_title == "") && (_category == "") && (_secret == ""))
            {                
                return true;
            }
            return false;
        }
    }
}
