namespace Obrotro.Console.Common
{
    // The log that keeps nothing.
    public class NullLog : ICommonLog
    {
    }
}
