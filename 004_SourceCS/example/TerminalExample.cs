// Does a MetaTrader terminal's part (not available here): calls the Pelnelin functions in the order a terminal would.
using System;
using Pelnelin;

class TerminalExample
{
    static void Main()
    {
        Console.WriteLine(Functions.SayHello("terminal started, 2+3=" + Functions.Add(2, 3)));
        Console.WriteLine(Functions.AddSymbol("EURUSD"));
        Functions.SendQuotes("EURUSD", 1.0841, 1.0843);
        Functions.SendData(@"Software\Pelnelin.Example", "last", "1.0841/1.0843");
        Functions.SendData(@"Software\Pelnelin.Example\orders", "o1", "BUY EURUSD 0.1");
        Console.WriteLine("last quote: " + Functions.GetData(@"Software\Pelnelin.Example", "last"));
        Console.WriteLine("queued order: " + Functions.GetData_Queue(@"Software\Pelnelin.Example", "orders"));
        Console.WriteLine("deinit: " + (Functions.Deinit(@"Software\Pelnelin.Example") == "" ? "ok" : "failed"));
    }
}
