/*
 * A panel feature whose Update returns an empty string, so it adds no panel text; its constructor
 * passes the terminal to PanelFeature.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.API;
using Spectre.Console;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;




namespace tornevo.Core.Output.ConsoleExTerminal
{
    public class InfoFeature : PanelFeature
    {
   
        public InfoFeature(IConsoleTerminal terminal) : base(terminal)
        {

        }



        override internal string Update(IComponent component)
        {

            return "";
        }
    }



}
