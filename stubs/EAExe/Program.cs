/*
 * Stand-in for the modelling tool's EA.exe (a host program that is not rebuilt): it reports the project file it was given.
 */
using System;

static class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("EA stand-in opened: " + (args.Length > 0 ? args[0] : "(no project)"));
    }
}
