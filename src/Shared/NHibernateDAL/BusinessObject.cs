namespace Shared.NHibernateDAL
{
    /// <summary>Object stored through the shared session.</summary>
    public abstract class BusinessObject<T>
    {
        private int _id;

        /// <summary>Identifier given by the database.</summary>
        public virtual int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>Insert this object when new, else update it, and flush.</summary>
        public void Save()
        {
            NHibernate.ISession session = NHibernateSessionManager.Instance.GetSession();
            session.SaveOrUpdate(this);
            session.Flush();
        }
    }
}
