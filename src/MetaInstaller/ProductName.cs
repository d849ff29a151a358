/*
 * Products known here; each name also names its media folder.
 */
namespace Obrotro.MetaInstaller
{
    public enum ProductName
    {
        Server
    }
}
