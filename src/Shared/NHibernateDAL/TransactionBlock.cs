using System;
using NHibernate;

namespace Shared.NHibernateDAL
{
    /// <summary>Transaction on the shared session; a nested block joins the open one.</summary>
    public class TransactionBlock : IDisposable
    {
        [ThreadStatic]
        private static ITransaction _transaction;
        [ThreadStatic]
        private static int _depth;
        [ThreadStatic]
        private static bool _allValid;
        private bool _isValid;

        /// <summary>Begin a transaction, or join the one already open.</summary>
        public TransactionBlock()
        {
            if (_depth == 0)
            {
                _transaction = NHibernateSessionManager.Instance.GetSession().BeginTransaction();
                _allValid = true;
            }
            _depth++;
        }

        /// <summary>Set when the block's work succeeded; false until then.</summary>
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
            }
        }

        /// <summary>Leave the block; the outermost commits if every block was valid, else rolls back.</summary>
        public void Dispose()
        {
            _allValid = _allValid && _isValid;
            _depth--;
            if (_depth == 0)
            {
                if (_allValid)
                {
                    _transaction.Commit();
                }
                else
                {
                    _transaction.Rollback();
                    NHibernateSessionManager.Instance.GetSession().Close();
                }
            }
        }
    }
}
