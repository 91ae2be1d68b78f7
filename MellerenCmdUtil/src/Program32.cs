/*
 * Provides a second entry point that passes its arguments unchanged to Program.Main.
 */
namespace Melleren.Cmd.Util
{
    class Program32
    {
        static void Main(string[] args)
        {
            Melleren.Cmd.Util.Program.Main(args);
        }
    }
}
