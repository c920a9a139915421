/*
 * Pairs a Code Contracts contract class with IDatabase, so that member bodies here can carry that
 * interface's preconditions and postconditions. Here the members hold no Contract calls. Each one
 * either throws NotImplementedException, returns the default of its type, or does nothing, so none
 * of them gives real database behaviour if called.
 */
using System;
using NHibernate;

namespace DataStore {
    using Repositories;

    /// <summary>
    /// Code Contracts binds this class to IDatabase through this attribute, so its members must
    /// mirror the interface's members one for one.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassFor(typeof(IDatabase))]
    [System.Diagnostics.DebuggerStepThrough]
    internal sealed class IDatabaseContract : IDatabase {
        string IDatabase.Path {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Unlike the explicit IDatabase members, this member and the later public members can also
        /// be called on the class type itself.
        /// </summary>
        public string EmptyDatabasePath {
            get { throw new NotImplementedException(); }
        }

        void IDatabase.Reset() {
            throw new NotImplementedException();
        }

        ISessionFactory IDatabase.AppSettingsFactory(bool reinit) {
            throw new NotImplementedException();
        }

        ISessionFactory IDatabase.AppSettingsFactory() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The factory and configuration members return null through default, because
        /// ISessionFactory and Configuration are reference types.
        /// </summary>
        ISessionFactory IDatabase.BookshelfFactory(string path, bool reinit) {
            return default(ISessionFactory);
        }

        ISessionFactory IDatabase.BookshelfFactory(string path) {
            return default(ISessionFactory);
        }

        ISessionFactory IDatabase.BookshelfFactory() {
            return default(ISessionFactory);
        }

        void IDatabase.OpenBookshelf(string path, bool reinit) {
        }

        void IDatabase.OpenBookshelf(string path) {
        }

        void IDatabase.OpenBookshelf() {
        }

        ISession IDatabase.OpenAppSettings(bool reinit) {
            throw new NotImplementedException();
        }

        ISession IDatabase.OpenAppSettings() {
            throw new NotImplementedException();
        }

        string IDatabase.GetApplicationSettingsPath() {
            throw new NotImplementedException();
        }

        NHibernate.Cfg.Configuration IDatabase.GetApplicationConfiguration(string applicationDataPath) {
            return default(NHibernate.Cfg.Configuration);
        }

        string IDatabase.GetApplicationDataPath() {
            throw new NotImplementedException();
        }

        public string ApplicationSettingsPath {
            get { throw new NotImplementedException(); }
        }

        public void ExportSchema(NHibernate.Cfg.Configuration configuration, ISession session) {
        }

        public void ChangeDatabase(string path) {
        }

        public void ChangeDatabase(string path, bool reinit) {
        }

        public UnitOfWork CreateUnitOfWork() {
            return default(UnitOfWork);
        }

        public void GenerateEmptyDatabase() {
            throw new System.NotImplementedException();
        }

        public void CreateEmptyDatabase() {
        }
    } // class
} // ns
