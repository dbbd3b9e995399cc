using System;
using com.prideren.rapi;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Diagnostics;
using System.Reflection;

namespace Renvotia.Feed.Welteno.To.WelvoRix
{
    class Program
    {
        static ConsoleColor stdColor = Console.ForegroundColor;
        static bool shutdown = false;
        static string mytitle = "";
        static void Main(string[] args)
        {
            Assembly assem = Assembly.GetExecutingAssembly();
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assem.Location);
            string productVersion = fvi.ProductVersion;
            mytitle = "Renvotia.Feed.Welteno.To.WelvoRix v" + productVersion;
            Console.Title = mytitle;
            string WhiteSpaces = "                                                            ";
            string rightString = WhiteSpaces.Substring(0, WhiteSpaces.Length - mytitle.Length) + mytitle + " |";
            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine("//+-------------------------------------------------------------+");
            Console.WriteLine("//|" + rightString);
            Console.WriteLine("//+-------------------------------------------------------------+");
            Console.WriteLine("");
            Console.WriteLine("//+-------------------------------------------------------------+");
            Console.WriteLine("//|                        Copyright (C) 1999-2017, RENVOTIA CC |");
            Console.WriteLine("//|                                                             |");
            Console.WriteLine("//|                                                  Developer: |");
            Console.WriteLine("//|                                                   Alex Gray |");
            Console.WriteLine("//|                                   Email: dev@vendor.example |");
            Console.WriteLine("//|                    Skype instant messenger: sample.user.one |");
            Console.WriteLine("//|                        https://www.mql5.com/en/users/user01 |");
            Console.WriteLine("//|                                   http://www.vendor.example |");
            Console.WriteLine("//+-------------------------------------------------------------+");
            Console.ForegroundColor = stdColor;
            Console.WriteLine("Today TimeStamp: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            startHere();
        }
        static void startHere()
        {
            Rithimic.StartWelteno();
            Console.ReadLine();
        }
        static void weltenoDataFeed_LogEvent(object sender, string accountNumber, string msg)
        {
            Console.WriteLine(msg);
        }
    }
}
