/*
 * Holds one record's codes under several classification and identifier schemes, each an
 * independent string property, keyed by a Guid. No property carries a constraint attribute, so any
 * of them may be null. All members are virtual, which NHibernate needs in order to proxy the
 * class.
 */
using System;

namespace DataStore.Domain
{
    [Serializable]
    public class Classification
    {
        public virtual Guid Id { get; set; }

        public virtual string DOI { get; set; }

        public virtual string UD { get; set; }

        public virtual string ISBD { get; set; }

        public virtual string MARC { get; set; }

        public virtual string CLC { get; set; }

        public virtual string HYCS { get; set; }

        public virtual string AARC { get; set; }

        public virtual string DC { get; set; }

        public virtual string Freinet { get; set; }

        /// <summary>
        /// http://library.princeton.edu/systems/standards/nbn.php
        /// http://metadata.net/IMS/bibimsmat/bibimsmatVo3p0/bibimsmatInfo-03.html
        /// http://www.nlc-bnc.ca/obj/iso/bnph/pub/c2/h2-3030-e.pdf
        /// </summary>
        public virtual string NBN { get; set; }
    }
}
