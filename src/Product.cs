/*
 * Defines a Product entity with a name and weight that NHibernate persists, plus a query that
 * loads every stored product through the shared session manager. OutterTransaction saves one
 * product inside a TransactionBlock, then calls InnerTransaction, which opens a second block
 * nested inside the first and saves another.
 */
using System.Collections.Generic;
using NHibernate;
using NHibernate.Cfg;


using Shared.NHibernateDAL;

namespace Business
{
    public partial class Product : BusinessObject<Product>
    {
        private string _name;
        private decimal _weight;

        // Constructor
        public Product()
        {
            _name = null;
            _weight = 0;
        }

        /// <summary>
        /// Virtual so NHibernate can override it in proxy subclasses.
        /// </summary>
        public virtual decimal Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                _weight = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public static List<Product> Select()
        {
            ISession session = NHibernateSessionManager.Instance.GetSession();
            // HQL names the mapped entity, not a table; with no filter it returns all rows.
            IQuery q = session.CreateQuery("from Product");
            return (List<Product>)q.List<Product>();
        }

        public void OutterTransaction()
        {
            using (TransactionBlock tb = new TransactionBlock())
            {
                Product product1 = new Product();
                product1.Name = "Product 1";
                product1.Weight = 10;
                product1.Save();

                InnerTransaction();

                // Reached only if both saves and the inner call return without throwing.
                tb.IsValid = true;
            }
        }

        void InnerTransaction()
        {
            using (TransactionBlock tb = new TransactionBlock())
            {
                Product product2 = new Product();
                product2.Name = "Product 2";
                product2.Weight = 10;
                product2.Save();

                tb.IsValid = true;
            }
        }
    }
}
