/*
 * Entry point: the Prog constructor loads settings, then one Execute call runs.
 */
using System.Security.Policy;

namespace Main
{
    class Program
    {
        static public void Main(string[] args)
        {
            Prog bg = new Prog();
            if (bg != null)
                bg.Execute();
        }
    }
}
