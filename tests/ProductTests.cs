/*
 * Tests Product persistence against the database through the per-thread shared session. Random
 * Guid names keep rows from earlier runs out of the counts.
 */
using System;
using System.Linq;
using Business;
using Shared.NHibernateDAL;
using Xunit;

namespace Tests
{
    // One class, so that the tests never run in parallel.
    public class ProductTests
    {
        private static void Save(string name, decimal weight)
        {
            Product product = new Product();
            product.Name = name;
            product.Weight = weight;
            product.Save();
        }

        // Read through a new session, so the values come from the database.
        private static int Count(string name, decimal weight)
        {
            NHibernateSessionManager.Instance.GetSession().Close();
            return Product.Select().Count(p => p.Name == name && p.Weight == weight);
        }

        [Fact]
        public void SelectListsSavedProducts()
        {
            string name = Guid.NewGuid().ToString();
            Save(name, 12.5M);
            Save(name, 4M);
            Assert.Equal(1, Count(name, 12.5M));
            Assert.Equal(1, Count(name, 4M));
        }

        [Fact]
        public void SaveUpdatesLoadedProduct()
        {
            string name = Guid.NewGuid().ToString();
            Save(name, 1M);
            Assert.Equal(1, Count(name, 1M));
            Product loaded = Product.Select().Single(p => p.Name == name);
            loaded.Weight = 2M;
            loaded.Save();
            // Saving the loaded object updates its row rather than adding one, so weight 1 no
            // longer matches.
            Assert.Equal(0, Count(name, 1M));
            Assert.Equal(1, Count(name, 2M));
        }

        [Fact]
        public void OutterTransactionStoresBothSamples()
        {
            // Counts are taken first because the sample uses fixed names that earlier runs may
            // already have stored.
            int first = Count("Product 1", 10M);
            int second = Count("Product 2", 10M);
            new Product().OutterTransaction();
            Assert.Equal(first + 1, Count("Product 1", 10M));
            Assert.Equal(second + 1, Count("Product 2", 10M));
        }

        [Fact]
        public void UnmarkedInnerBlockRollsBackOuterSave()
        {
            string name = Guid.NewGuid().ToString();
            using (TransactionBlock outer = new TransactionBlock())
            {
                Save(name, 1M);
                // The inner block never sets IsValid, so its Dispose clears the shared all-valid
                // flag. The outer Dispose then rolls back both saves, even though outer is valid,
                // and closes the session.
                using (TransactionBlock inner = new TransactionBlock())
                {
                    Save(name, 1M);
                }
                outer.IsValid = true;
            }
            Assert.Equal(0, Count(name, 1M));
            // The rollback closed the session, so this save opens a new one, showing that later
            // work still commits.
            Save(name, 1M);
            Assert.Equal(1, Count(name, 1M));
        }
    }
}
