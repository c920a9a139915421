/*
 * Wraps one NHibernate session and at most one open transaction for the repositories built on it.
 * A caller begins a transaction, lets repositories queue work on Session, then commits or rolls
 * back. Commit and rollback both clear the transaction field so another transaction can begin.
 * Dispose rolls back a transaction left open and then closes the session, while the finalizer path
 * does nothing. OpenDBConnection and CloseDBConnection reconnect or disconnect the session's
 * connection without ending the session.
 */
using System;
using System.Data;
using System.Diagnostics.Contracts;
using NHibernate;

namespace DataStore
{
    public class UnitOfWork : IDisposable
    {
        private readonly ISession _session;

        /// <summary>
        /// Null while no transaction is open. BeginTransaction requires it to be null, so nesting
        /// is not supported, and Commit and Rollback reset it.
        /// </summary>
        internal ITransaction _transaction;

        /// <summary>
        /// Internal, so only code in this assembly creates a unit of work from a session.
        /// </summary>
        internal UnitOfWork(ISession session)
        {
            Contract.Requires(session != null, "session != null");

            _session = session;
            _transaction = null;
        }

        public ISession Session
        {
            get { return _session; }       
        }

        public void OpenDBConnection()
        {
            Contract.Requires(_session != null, "Session is null");
            
            // Try to resolve any database connectivity problems
            if (!_session.IsConnected)
            {
                // Reconnect restores a connection for a session that was disconnected, for example
                // by CloseDBConnection, and keeps its loaded state.
                _session.Reconnect();
            }
        }

        public void CloseDBConnection()
        {
            Contract.Requires(_session != null, "Session is null");

            if (_session.IsConnected)
            {
                _session.Disconnect();
            }
        }

        public void BeginTransaction(IsolationLevel isolationLevel)
        {
            Contract.Requires(_transaction == null, "Transaction already exists. Nesting not supported.");

            _transaction = _session.BeginTransaction(isolationLevel);
        }

        public void BeginTransaction()
        {
            BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public void CommitTransaction()
        {
            Contract.Requires(_transaction != null, "Transaction is null");

            _transaction.Commit();

            // Clearing the field lets the next BeginTransaction meet its precondition.
            _transaction = null;
        }

        public void RollbackTransaction()
        {
            Contract.Requires(_transaction != null, "Transaction is null");

            _transaction.Rollback();

            _transaction = null;
        }

        public void Clear()
        {
            Contract.Requires(_session != null, "Session is null");

            // Clear evicts every loaded entity from the session and drops changes that were queued
            // but not yet flushed.
            _session.Clear();
        }

        public void Close()
        {
            Contract.Requires(_session != null, "Session is null");

            _session.Close();
        }

        public void Lock(object o, LockMode lockMode)
        {
            Contract.Requires(_session != null, "Session is null");

            _session.Lock(o, lockMode);
        }

        public void Flush()
        {
            _session.Flush();
        }

        ~UnitOfWork()
        {
            // Passing false skips all cleanup, because during finalization the session and
            // transaction may already be finalized.
            Dispose(false);
        }

        internal virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_transaction != null)
                {
                    // The rollback runs before the session closes, while the transaction's
                    // connection still exists.
                    RollbackTransaction();
                }

                // A second Dispose finds the session closed and does nothing.
                if (_session != null && _session.IsOpen)
                {
                    _session.Close();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // The finalizer does no work once Dispose has run.
            GC.SuppressFinalize(this);
        }
    }
}
