using DataStore.Domain;

namespace DataStore.Repositories
{
    /// <summary>
    /// Every call goes to the session held by the shared unit of work, so nothing here commits or
    /// flushes; that is left to whoever owns the unit of work.
    /// </summary>
    public class ExtraRepository : IRepository<Extra>
    {
        #region privates

        private readonly UnitOfWork _unitOfWork;

        #endregion

        #region Constructors
        public ExtraRepository(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        #endregion

        #region IRepository implementation

        public void Delete(Extra entity)
        {
            var session = _unitOfWork.Session;
            session.Delete(entity);
        }

        public void Save(Extra entity)
        {
            var session = _unitOfWork.Session;
            session.Save(entity);
        }

        /// <summary>
        /// Returns the same instance it was given, after the session has either inserted it or
        /// attached it for update.
        /// </summary>
        public Extra SaveOrUpdate(Extra entity)
        {
            var session = _unitOfWork.Session;
            session.SaveOrUpdate(entity);
            return entity;
        }

        public void Update(Extra extra)
        {
            var session = _unitOfWork.Session;
            session.Update(extra);
        }

        #endregion
    }
}
