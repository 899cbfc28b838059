using Calbezo.Apps.Tools.BaseConverter;

namespace Calbezo.Apps.Tools.BaseConverter.Example;

/// <summary>
/// Prints the value of the expression given on the command line, such as "0x10 + 2".
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        try
        {
            Console.WriteLine(Expression.Evalutate(string.Join(" ", args)));
            return 0;
        }
        catch (Exception exception)
        {
            Console.Error.WriteLine("Error: " + exception.Message);
            return 1;
        }
    }
}
