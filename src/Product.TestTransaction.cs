using System.Collections.Generic;
using NHibernate.Expression;

using Shared.NHibernateDAL;

namespace Business
{
    /// <summary>Product loaded from the database or created new.</summary>
    public partial class Product : BusinessObject<Product>
    {
        /// <summary>Create an empty product.</summary>
        public Product()
        {
            _name = null;
            _weight = 0M;
        }

        /// <summary>Weight of this product.</summary>
        public virtual decimal Weight
        {
            // Accessors are virtual so that NHibernate can proxy this class.
            get
            {
                return _weight;
            }
            set
            {
                _weight = value;
            }
        }

        /// <summary>Name of this product.</summary>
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

        /// <summary>Get all products.</summary>
        /// <returns>All products from the database.</returns>
        public static List<Product> Select()
        {
            NHibernate.ISession s = NHibernateSessionManager.Instance.GetSession();
            // The HQL query names the mapped Product class, not a table, and has no filter, so
            // every stored product is loaded.
            NHibernate.IQuery query = s.CreateQuery("from Product");
            return (List<Product>)query.List<Product>();
        }

        /// <summary>Save two sample products, the second in a nested transaction.</summary>
        public static void TestTransaction()
        {
            using (TransactionBlock tb = new TransactionBlock())
            {
                Product p = new Product();
                p.Name = "Product 1";
                p.Weight = 10M;
                p.Save();

                // Called while the outer block is still open, so the inner TransactionBlock is
                // nested inside it.
                InnerTransaction();

                // Reached only if both saves and the inner block returned without throwing, so
                // the outer block is marked valid only after all the work has succeeded.
                tb.IsValid = true;
            }
        }

        /// <summary>Save a sample product in its own transaction block.</summary>
        private static void InnerTransaction()
        {
            using (TransactionBlock tb = new TransactionBlock())
            {
                Product p = new Product();
                p.Name = "Product 2";
                p.Weight = 10M;
                p.Save();

                // Set last, so a failing Save leaves this block unmarked.
                tb.IsValid = true;
            }
        }
    }
}
