using System.Threading;
using NHibernate;
using NHibernate.Cfg;

namespace Shared.NHibernateDAL
{
    /// <summary>Builds the session factory once and holds each thread's session.</summary>
    public sealed class NHibernateSessionManager
    {
        private static readonly NHibernateSessionManager _instance = new NHibernateSessionManager();
        private readonly ISessionFactory _sessionFactory;
        private readonly ThreadLocal<ISession> _session = new ThreadLocal<ISession>();

        private NHibernateSessionManager()
        {
            _sessionFactory = new Configuration().Configure().BuildSessionFactory();
        }

        /// <summary>The one session manager.</summary>
        public static NHibernateSessionManager Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>Get this thread's open session, opening one when there is none.</summary>
        public ISession GetSession()
        {
            if (_session.Value == null || !_session.Value.IsOpen)
            {
                _session.Value = _sessionFactory.OpenSession();
            }
            return _session.Value;
        }
    }
}
