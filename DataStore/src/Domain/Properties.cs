/*
 * Holds a record keyed by a Guid with a title, which PropertiesRepository creates, reads and
 * updates.
 */
using System;

namespace DataStore.Domain
{
    [Serializable]
    public class Properties
    {
        private Guid _id;
        private string _title;

        public virtual Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public virtual string Title
        {
            get { return _title; }
            set { _title = value; }
        }
    }
}
