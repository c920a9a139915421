/*
 * Describes one page span of a catalog item, as held in CatalogItem.Pages. It stores the bounds
 * twice, as integers and as Roman strings, next to a default format value. The two pairs are
 * independent fields, so setting one pair leaves the other unchanged.
 */
namespace DataStore.Domain
{
    using System;

    [Serializable]
    public class Range
    {
        #region Instance Variables

        /// <summary>
        /// Unlike Company, Range does not override Equals, so two loads of the same row compare by
        /// reference only.
        /// </summary>
        private Guid id;
        private int arabicStart;
        private int arabicEnd;
        private string romanStart;
        private string romanEnd;
        private RangeFormat defaultFormat;

        #endregion

        #region Public Properties

        /// <summary>
        /// Members are virtual so NHibernate can build lazy-loading proxies of this class.
        /// </summary>
        public virtual Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual int ArabicStart
        {
            get { return arabicStart; }
            set { arabicStart = value; }
        }

        public virtual int ArabicEnd
        {
            get { return arabicEnd; }
            set { arabicEnd = value; }
        }

        public virtual string RomanStart
        {
            get { return romanStart; }
            set { romanStart = value; }
        }

        public virtual string RomanEnd
        {
            get { return romanEnd; }
            set { romanEnd = value; }
        }

        public virtual RangeFormat DefaultFormat
        {
            get { return defaultFormat; }
            set { defaultFormat = value; }
        }

        #endregion
    }
}
