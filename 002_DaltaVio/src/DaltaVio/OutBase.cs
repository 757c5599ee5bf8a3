/*
 * Base for output dialogs. Subclasses supply the text overload of ShowDialog, and the ResultItem
 * overload joins Message and a non-blank Message2 on separate lines, then shows them under the
 * common error title.
 */
using System;
using DaltaVio.API;

namespace DaltaVio
{
    abstract class OutBase : IOut
    {
        public abstract OutResult ShowDialog(string text, string title, OutChoices choices, bool sanitize = true);

        public OutResult ShowDialog(ResultItem resultitem, OutChoices choices = OutChoices.OK, bool sanitize = true)
        {

            string txt = resultitem.Message;

            if (!string.IsNullOrWhiteSpace(resultitem.Message2))
                txt = txt + Environment.NewLine + resultitem.Message2;

            return ShowDialog(txt, API.Resource1.Common_Error, choices, sanitize);
        }
    }
}
