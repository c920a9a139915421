using System;
using System.Data;
using System.Data.Common;

using NHibernate;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace DataStore.Domain.NHibExtensions
{
    /// <summary>
    /// Maps System.Uri to a single string column holding the absolute URI, or the text of a relative one.
    /// </summary>
    [Serializable]
    public class UriUserType : IUserType
    {
        bool IUserType.Equals(object x, object y)
        {
            // Two nulls are equal; a null x is never equal to a value.
            if (null == x)
                return null == y;
            return x.Equals(y);
        }

        public object Assemble(object cached, object owner)
        {
            return cached;
        }

        /// <summary>
        /// URI objects are immutable.
        /// </summary>
        public object DeepCopy(object value)
        {
            if (null == value)
                return null;
            // Rebuilds from the original text, so a relative Uri is copied as well.
            var uri = (Uri)value;
            return new Uri(uri.OriginalString, UriKind.RelativeOrAbsolute);
        }

        public object Disassemble(object value)
        {
            return value;
        }

        public int GetHashCode(object x)
        {
            return x.GetHashCode();
        }

        /// <summary>
        /// URI objects are immutable
        /// </summary>
        public bool IsMutable
        {
            get { return false; }
        }

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            // Only the first column name is used, matching the single entry in SqlTypes.
            int index = rs.GetOrdinal(names[0]);
            if (rs.IsDBNull(index))
            {
                return null;
            }

            try
            {
                // Text that cannot parse as a URI is read back as null instead of failing the
                // load.
                return new Uri(rs[index].ToString(), UriKind.RelativeOrAbsolute);
            }
            catch (FormatException) //url is in wrong format/null
            {
                return null;
            }
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            // Both null and DBNull are written as a database null.
            if (null == value || value == DBNull.Value)
            {
                NHibernateUtil.String.NullSafeSet(cmd, null, index, session);
                return;
            }
            var uri = (Uri) value;
            // Writes AbsoluteUri, or the original text of a relative URI.
            NHibernateUtil.String.Set(cmd, uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString, index, session);
        }

        /// <summary>
        /// URI objects are immutable.
        /// </summary>
        public object Replace(object original, object target, object owner)
        {
            // With IsMutable false, the detached value is reused as-is during merge.
            return original;
        }

        /// <summary>
        /// Defines that column will be used to persist a value of type <see cref="Uri"/>.
        /// </summary>
        public Type ReturnedType
        {
            get { return typeof (Uri); }
        }

        public SqlType[] SqlTypes
        {
            get { return new[] { NHibernateUtil.String.SqlType }; }
        }
    }
}
