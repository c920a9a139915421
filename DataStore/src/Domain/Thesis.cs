/*
 * Describes a thesis as a catalog item with school, department, degree, thesis type, abstract and
 * a defense date that stays null when unknown.
 */
using System;

namespace DataStore.Domain
{
    [Serializable]
    public class Thesis : CatalogItem
    {
        public virtual string School { get; set; }

        public virtual ThesisType ThesisType { get; set; }

        public virtual DegreeType Degree { get; set; }

        public virtual string Department { get; set; }

        public virtual DateTime? DateOfDefense { get; set; }

        public virtual string Abstract { get; set; }
    }
}
