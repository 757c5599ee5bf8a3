/*
 * Loads a named layout from TileViewTemplates, joins its style lines and template lines into a
 * (CSS, HTML) pair in the Templates store, and then lets the base class apply the key; the
 * returned Result is always empty.
 */
using DevExpress.Utils.Html;
using tornevo.Core.API;
using static tornevo.Core.API.Utils.TextUtils;

namespace tornevo.Core.Output.Templates
{
	public class CommonHTMLTemplate : HTMLTemplateBase
	{
		public CommonHTMLTemplate() : base() { }
		public CommonHTMLTemplate(HtmlTemplateCollection collection) : base(collection) { }

		public override Result Set(string key = "default")
		{
			var result = new Result();

			if (TileViewTemplates.ContainsKey(key))
			{
				var template = TileViewTemplates[key];
				var css = template.styleLines;
				var html = template.templateLines;
				Templates.Add(key, (css.ToTextLines(), html.ToTextLines()));
			}


			base.Set(key);
			return result;
		}
	}
}
