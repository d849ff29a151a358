using System;
using System.IO;

namespace Obrotro.MetaInstaller
{
    public class InstallationManager
    {
        public InstallationManager(ProductName product)
        {
            Product = product;
            // The product's installers sit on the media in a folder named after it, beside the launcher.
            MediaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, product.ToString());
        }

        public ProductName Product { get; private set; }

        public string MediaPath { get; private set; }
    }
}
