/*
 * Example host: does the part of the page script that creates the alteLio control and calls it,
 * since the browser can't run here. Prints what each call returns.
 *   PrintHost print FILE.xml | printstring FILE.xml | printdata URL KEY | heartbeat URL
 */
using System;
using System.IO;
using alteLio;

namespace PrintHost
{
    class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            printUI control = new printUI();
            switch (args.Length == 0 ? "" : args[0])
            {
                case "print":
                    Console.WriteLine(control.Print(File.ReadAllText(args[1])));
                    return 0;
                case "printstring":
                    Console.WriteLine(control.PrintString(File.ReadAllText(args[1])));
                    return 0;
                case "printdata":
                    control.HostUrl = args[1];
                    Console.WriteLine(control.PrintData(args[2]));
                    return 0;
                case "heartbeat":
                    control.HostUrl = args[1];
                    Console.WriteLine(control.heartbeat());
                    return 0;
                default:
                    Console.WriteLine("usage: PrintHost print FILE.xml | printstring FILE.xml | printdata URL KEY | heartbeat URL");
                    return 2;
            }
        }
    }
}
