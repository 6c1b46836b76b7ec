// Stands in for the program that the updater updates and restarts.
using System;

namespace DemoApp
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("DemoApp started");
        }
    }
}
