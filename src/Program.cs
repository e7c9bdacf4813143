/*
 * Declares a Main entry point that does nothing when run.
 */
namespace RimKyn.Kyndred
{
    internal class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
