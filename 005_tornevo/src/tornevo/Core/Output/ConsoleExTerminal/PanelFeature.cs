/*
 * A terminal feature for panels. The constructor stores the terminal that Update reads later.
 * Update builds the string the panel shows, and HandleResultContent passes its call to
 * TerminalFeature.
 */
using System;
using tornevo.Core.API.Utils;
using tornevo.Core.API;
using tornevo.Core.ORM;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    public class PanelFeature : TerminalFeature
    {
  

        private ConsoleOut Out => Configuration.ConsoleOut;

        public PanelFeature(IConsoleTerminal terminal) 
        {

            this.Terminal = terminal;


        }


        internal override string Update(IComponent component)
        {

           
               
                var console = Terminal.Console;
                // Passes the terminal's console to JsonUtils with a one-element provider array
                // holding APIProviderEnum.Other, then serializes the result to JSON.
                var result = JsonUtils.OnlyApiReady2(console, true, false, false, null, [APIProviderEnum.Other]);

                var content =  TextUtils.SerializeObjectToJson(result, true);
                content = "Panel content";
                return content;


         
        }

        internal override Result<bool> HandleResultContent(BoundingBox box, string content)
        {
            return base.HandleResultContent(box, content);
        }
    }
}
