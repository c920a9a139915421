namespace DataStore.Domain
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using NHibernate.Validator.Constraints;

    /// <summary>
    ///     Base class for all catalog items this application will handle
    ///     Implements the <see cref="IDataErrorInfo"/>. This allows us
    ///     to display a picture overlaying the input data saying if it's valid or not.
    /// </summary>
    /// <remarks>
    ///     Due to some nifty features by NHibernate, one doesn't have to specify the
    ///     type of subclass when getting with nhibernate, it figures those things out
    ///     automatically.
    /// </remarks>
    [Serializable]
    public class CatalogItem : IDataErrorInfo
    {
        #region Instance Variables

        /// <summary>
        /// Basic list of columns that should be validated
        /// </summary>
        /// <remarks>
        /// Used when implementing the <see cref="IDataErrorInfo"/> interface
        /// </remarks>
        protected List<string> FieldsForValidation = new List<string>
            {
                 "Title", "Quantity", "Width", "Height", "NumberOfPages"
            };


        /// <summary>
        /// All members are virtual so NHibernate can put lazy-loading proxies over this class and
        /// its subclasses. Fields start at their defaults, so every collection is null until it is
        /// assigned or loaded.
        /// </summary>
        private Guid id;
        private DocumentType type;
        private ICollection<Author> authors;
        private ICollection<Editor> editors;
        private string chapter;
        private string edition;
        private string howPublished;
        private ICollection<Company> sponsors;
        private DateTime? dateWritten;
        private DateTime? datePublished;
        private string comment;
        private ICollection<Range> pages;
        private Company publisher;
        private string series;
        private string title;
        private string reportType;
        private string volume;
        private ICollection<Link> links;
        private Country country;
        private Language language;
        private float? width;
        private float? height;
        private ICollection<Cover> cover;
        private int? numberOfPages;
        private PublishingFormat format;
        private ICollection<CatalogItem> citations;
        private ICollection<Keyword> keywords;
        private ICollection<Category> categories;
        private string contents;
        private Person owner;
        private DateTime? purchaseDate;
        private Company purchaseStore;
        private float? purchasePrice;
        private float? currentPrice;
        private Condition condition;
        private int? rating;
        private string dedication;
        private DateTime? readingDate;
        private Person borrower;
        private DateTime? borrowDate;
        private ICollection<Extra> extras;
        private string loCClassification;
        private string deweyClassification;
        private Classification otherClassification;
        private string copyright;
        private int? quantity;
        private string location;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public virtual Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public virtual DocumentType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the authors.
        /// </summary>
        /// <value>
        /// The authors.
        /// </value>
        public virtual ICollection<Author> Authors
        {
            get { return authors; }
            set { authors = value; }
        }

        /// <summary>
        /// Gets or sets the editors.
        /// </summary>
        /// <value>
        /// The editors.
        /// </value>
        public virtual ICollection<Editor> Editors
        {
            get { return editors; }
            set { editors = value; }
        }

        /// <summary>
        /// Gets or sets the chapter.
        /// </summary>
        /// <value>
        /// The chapter.
        /// </value>
        public virtual string Chapter
        {
            get { return chapter; }
            set { chapter = value; }
        }

        /// <summary>
        /// Gets or sets the edition.
        /// </summary>
        /// <value>
        /// The edition.
        /// </value>
        public virtual string Edition
        {
            get { return edition; }
            set { edition = value; }
        }

        /// <summary>
        /// Gets or sets the how published.
        /// </summary>
        /// <value>
        /// The how published.
        /// </value>
        public virtual string HowPublished
        {
            get { return howPublished; }
            set { howPublished = value; }
        }

        /// <summary>
        /// Gets or sets the sponsors.
        /// </summary>
        /// <value>
        /// The sponsors.
        /// </value>
        public virtual ICollection<Company> Sponsors
        {
            get { return sponsors; }
            set { sponsors = value; }
        }

        /// <summary>
        /// Gets or sets the date written.
        /// </summary>
        /// <value>
        /// The date written.
        /// </value>
        public virtual DateTime? DateWritten
        {
            get { return dateWritten; }
            set { dateWritten = value; }
        }

        /// <summary>
        /// Gets or sets the date published.
        /// </summary>
        /// <value>
        /// The date published.
        /// </value>
        public virtual DateTime? DatePublished
        {
            get { return datePublished; }
            set { datePublished = value; }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        public virtual string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
        /// Gets or sets the pages.
        /// </summary>
        /// <value>
        /// The pages.
        /// </value>
        public virtual ICollection<Range> Pages
        {
            get { return pages; }
            set { pages = value; }
        }

        /// <summary>
        /// Gets or sets the publisher.
        /// </summary>
        /// <value>
        /// The publisher.
        /// </value>
        public virtual Company Publisher
        {
            get { return publisher; }
            set { publisher = value; }
        }

        /// <summary>
        /// Gets or sets the series.
        /// </summary>
        /// <value>
        /// The series.
        /// </value>
        public virtual string Series
        {
            get { return series; }
            set { series = value; }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [NotNullNotEmpty(Message = "Title cannot be empty")]
        public virtual string Title
        {
            // Title is checked twice: by the NotNullNotEmpty attribute for NHibernate Validator,
            // and by the "Title" branch of the indexer. Both reject null and empty, but the
            // indexer accepts a title made only of spaces.
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Gets or sets the type of the report.
        /// </summary>
        /// <value>
        /// The type of the report.
        /// </value>
        public virtual string ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        /// <value>
        /// The volume.
        /// </value>
        public virtual string Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        /// <summary>
        /// Gets or sets the links.
        /// </summary>
        /// <value>
        /// The links.
        /// </value>
        public virtual ICollection<Link> Links
        {
            get { return links; }
            set { links = value; }
        }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        public virtual Country Country
        {
            get { return country; }
            set { country = value; }
        }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public virtual Language Language
        {
            get { return language; }
            set { language = value; }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        [Min(0)]
        public virtual float? Width
        {
            // Min(0) lets NHibernate Validator accept a width of 0, but the indexer reports 0 as
            // an error, so IsValid is false for 0. Null passes both checks.
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        [Min(0)]
        public virtual float? Height
        {
            // As with Width, 0 passes the attribute but fails the indexer, and null passes both.
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// Gets or sets the cover.
        /// </summary>
        /// <value>
        /// The cover.
        /// </value>
        public virtual ICollection<Cover> Cover
        {
            get { return cover; }
            set { cover = value; }
        }

        /// <summary>
        /// Gets or sets the number of pages.
        /// </summary>
        /// <value>
        /// The number of pages.
        /// </value>
        [Min(1)]
        public virtual int? NumberOfPages
        {
            get { return numberOfPages; }
            set { numberOfPages = value; }
        }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public virtual PublishingFormat Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// Gets or sets the citations.
        /// </summary>
        /// <value>
        /// The citations.
        /// </value>
        public virtual ICollection<CatalogItem> Citations
        {
            get { return citations; }
            set { citations = value; }
        }

        /// <summary>
        /// Gets or sets the keywords.
        /// </summary>
        /// <value>
        /// The keywords.
        /// </value>
        public virtual ICollection<Keyword> Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }

        /// <summary>
        /// Gets or sets the categories.
        /// </summary>
        /// <value>
        /// The categories.
        /// </value>
        public virtual ICollection<Category> Categories
        {
            get { return categories; }
            set { categories = value; }
        }

        /// <summary>
        /// Gets or sets the contents.
        /// </summary>
        /// <value>
        /// The contents.
        /// </value>
        public virtual string Contents
        {
            get { return contents; }
            set { contents = value; }
        }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>
        /// The owner.
        /// </value>
        public virtual Person Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// Gets or sets the purchase date.
        /// </summary>
        /// <value>
        /// The purchase date.
        /// </value>
        public virtual DateTime? PurchaseDate
        {
            get { return purchaseDate; }
            set { purchaseDate = value; }
        }

        /// <summary>
        /// Gets or sets the purchase store.
        /// </summary>
        /// <value>
        /// The purchase store.
        /// </value>
        public virtual Company PurchaseStore
        {
            get { return purchaseStore; }
            set { purchaseStore = value; }
        }

        /// <summary>
        /// Gets or sets the purchase price.
        /// </summary>
        /// <value>
        /// The purchase price.
        /// </value>
        [Min(0)]
        public virtual float? PurchasePrice
        {
            // This is checked only through the Min(0) attribute. PurchasePrice is not in
            // FieldsForValidation, so Error and IsValid never report it.
            get { return purchasePrice; }
            set { purchasePrice = value; }
        }

        /// <summary>
        /// Gets or sets the current price.
        /// </summary>
        /// <value>
        /// The current price.
        /// </value>
        [Min(0)]
        public virtual float? CurrentPrice
        {
            // This is checked only through the Min(0) attribute. It is not in FieldsForValidation,
            // so IsValid ignores it.
            get { return currentPrice; }
            set { currentPrice = value; }
        }

        /// <summary>
        /// Gets or sets the condition.
        /// </summary>
        /// <value>
        /// The condition.
        /// </value>
        public virtual Condition Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        /// <summary>
        /// Gets or sets the rating.
        /// </summary>
        /// <value>
        /// The rating.
        /// </value>
        [Range(Min=0, Max=10)]
        public virtual int? Rating
        {
            // The bounds are inclusive, so 0 and 10 both pass NHibernate Validator. Rating is not
            // in FieldsForValidation, so Error and IsValid never report it.
            get { return rating; }
            set { rating = value; }
        }

        /// <summary>
        /// Gets or sets the dedication.
        /// </summary>
        /// <value>
        /// The dedication.
        /// </value>
        public virtual string Dedication
        {
            get { return dedication; }
            set { dedication = value; }
        }

        /// <summary>
        /// Gets or sets the reading date.
        /// </summary>
        /// <value>
        /// The reading date.
        /// </value>
        public virtual DateTime? ReadingDate
        {
            get { return readingDate; }
            set { readingDate = value; }
        }

        /// <summary>
        /// Gets or sets the borrower.
        /// </summary>
        /// <value>
        /// The borrower.
        /// </value>
        public virtual Person Borrower
        {
            get { return borrower; }
            set { borrower = value; }
        }

        /// <summary>
        /// Gets or sets the borrow date.
        /// </summary>
        /// <value>
        /// The borrow date.
        /// </value>
        public virtual DateTime? BorrowDate
        {
            get { return borrowDate; }
            set { borrowDate = value; }
        }

        /// <summary>
        /// Gets or sets the extras.
        /// </summary>
        /// <value>
        /// The extras.
        /// </value>
        public virtual ICollection<Extra> Extras
        {
            get { return extras; }
            set { extras = value; }
        }

        /// <summary>
        /// Gets or sets the LoC classification.
        /// </summary>
        /// <value>
        /// The LoC classification.
        /// </value>
        public virtual string LoCClassification
        {
            get { return loCClassification; }
            set { loCClassification = value; }
        }

        /// <summary>
        /// Gets or sets the dewey classification.
        /// </summary>
        /// <value>
        /// The dewey classification.
        /// </value>
        public virtual string DeweyClassification
        {
            get { return deweyClassification; }
            set { deweyClassification = value; }
        }

        /// <summary>
        /// Gets or sets the other classification.
        /// </summary>
        /// <value>
        /// The other classification.
        /// </value>
        public virtual Classification OtherClassification
        {
            get { return otherClassification; }
            set { otherClassification = value; }
        }

        /// <summary>
        /// Gets or sets the copyright.
        /// </summary>
        /// <value>
        /// The copyright.
        /// </value>
        public virtual string Copyright
        {
            get { return copyright; }
            set { copyright = value; }
        }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        [Min(0)]
        public virtual int? Quantity
        {
            // Min(0) accepts 0, while the indexer rejects 0. A quantity of 0 therefore passes
            // NHibernate Validator but makes IsValid false.
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        public virtual string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// This property is part of the IDataErrorInfo. It returns the errors of
        /// all validated fields, one per line, or an empty string if there are none
        /// </summary>
        public virtual string Error
        {
            get
            {
                // Messages appear in the order of FieldsForValidation, and each one ends in a
                // newline. For example, an empty Title and a Width of -1 give "Title can't be
                // empty\nWidth must be greater then 0\n". With no errors the result stays empty.
                string error = string.Empty;

                foreach (string property in FieldsForValidation)
                {
                    // The indexer runs twice for each failing field: once to test it and once to
                    // append its message.
                    if (this[property] != string.Empty)
                    {
                        error += (this[property] + "\n");
                    }
                }

                return error;
            }
        }

        /// <summary>
        /// Part of the IDataErrorInfo; validates the property with the given name
        /// </summary>
        /// <param name="columnName">
        /// Name of the property that was changed and wants to validate 
        /// </param>
        /// <returns>
        /// String containing the possible errors
        /// </returns>
        public virtual string this[string columnName]
        {
            get
            {
                string error = string.Empty;

                // Names are matched exactly and case-sensitively. A name with no branch here
                // always yields an empty string and so never fails, including a name that a
                // subclass adds to FieldsForValidation.
                if (columnName == "Title")
                {
                    if (string.IsNullOrEmpty(Title))
                    {
                        error = "Title can't be empty";
                    }
                }

                if (columnName == "Quantity")
                {
                    // Null means no quantity was entered, and it passes. Zero or any negative
                    // count is an error.
                    if (Quantity != null && Quantity <= 0)
                    {
                        error = "At least one must be available";
                    }
                }

                if (columnName == "Width")
                {
                    // Width must be strictly greater than 0 here. Null is skipped.
                    if (Width != null && Width <= 0)
                    {
                        error = "Width must be greater then 0";
                    }
                }

                if (columnName == "Height")
                {
                    if (Height != null && Height <= 0)
                    {
                        error = "Height must be greater then 0";
                    }
                }

                if (columnName == "NumberOfPages")
                {
                    if (NumberOfPages != null && NumberOfPages <= 0)
                    {
                        error = "Number of pages must be greater then 0";
                    }
                }

                return error;
            }
        }

        /// <summary>
        ///     This property is there to check if the object is valid
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                // This stops at the first failing field. It uses the same indexer as Error, so
                // IsValid is true exactly when Error is empty.
                foreach (var prop in FieldsForValidation)
                {
                    if (this[prop] != string.Empty)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        #endregion
    }
}
