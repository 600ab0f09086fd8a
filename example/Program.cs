using System;
using System.Globalization;
using Business;

// Save each NAME WEIGHT pair, run the nested-transaction sample, then list every product.
for (int i = 0; i + 1 < args.Length; i += 2)
{
    Product product = new Product();
    product.Name = args[i];
    product.Weight = decimal.Parse(args[i + 1], CultureInfo.InvariantCulture);
    product.Save();
}
new Product().OutterTransaction();
foreach (Product product in Product.Select())
{
    Console.WriteLine("{0} {1} {2}", product.Id, product.Name, product.Weight);
}
