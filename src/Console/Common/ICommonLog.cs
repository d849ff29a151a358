/*
 * Declares no members; it only marks types usable as the log.
 */
namespace Obrotro.Console.Common
{
    public interface ICommonLog
    {
    }
}
