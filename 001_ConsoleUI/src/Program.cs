/*
 * Prints a greeting, then hands control to the interactive question demo.
 */
using System;
using ConsoleUI.Components;

namespace ConsoleUI
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Hello, World!");
           
            AskUserQuestionsUITest.ExecuteTest();
        }
    }
}
