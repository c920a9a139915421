/*
 * Adds an ISBN to a catalog item and checks its shape when validated per column. The constructor
 * registers "ISBN" with the base's FieldsForValidation. The indexer keeps the base message for
 * every column and replaces it only when a non-empty ISBN fails the pattern.
 */
using System;
using System.Text.RegularExpressions;

namespace DataStore.Domain
{
    [Serializable]
    public class Book : CatalogItem
    {
        #region Member variables

        private string _isbn;

        #endregion

        #region Constructors

        public Book()
        {
            FieldsForValidation.Add("ISBN");
        }

        #endregion

        #region Public properties

        public virtual string ISBN
        {
            get { return _isbn; }
            set { _isbn = value; }
        }

        #endregion

        #region Public methods

        public override string this[string columnName]
        {
            get
            {
                var result = base[columnName];
                if (columnName == "ISBN")
                {
                    // A null or empty ISBN passes here and keeps the base result.
                    if (!String.IsNullOrEmpty(ISBN))
                    {
                        if (!IsISBNFormat(ISBN))
                        {
                            result = "ISBN not in proper format.";
                        }
                    }
                }
                return result;
            }
        }

        #endregion

        #region Private methods

        private bool IsISBNFormat(string ISBN)
        {
            // Allows an optional 978 or 979, nine digits, then a digit or X: "0306406152" and
            // "9780306406157" match, while "0-306-40615-2" does not.
            var parser = new Regex("^(97(8|9))?\\d{9}(\\d|X)$",
                RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            return parser.IsMatch(ISBN);
        }

        #endregion
    }
}
