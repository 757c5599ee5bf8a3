/*
 * Supplies the HTML and CSS layout of alert popups. A static table holds one layout, under the key
 * "default". Set copies that layout into the inherited Templates store, replacing each @Black
 * color token in its styles with the color for the instance's dialog type, and then lets the base
 * class apply the key. The constructor has to run first: it records the dialog type that Set reads
 * and registers the close-button SVG image that the markup names.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Docking;
using tornevo.Core.API;
using System;

namespace tornevo.Core.Output.Templates
{
	class AlertHtmlTemplate : HTMLTemplateBase
	{
		/// <summary>
		/// The static constructor builds this table once, and every instance shares it. The first
		/// tuple element, named HTML, holds the stylesheet; the second holds the markup.
		/// </summary>
		static Dict<(string HTML, string CSS)> templates;

		static AlertHtmlTemplate()
		{
			var dict = new Dict<(string HTML, string CSS)>();

			dict.Add("default", (
//--------------------------------------------------MESSAGE_TEMPLATE----------------------------------------------------------
@".container{
	width: 378px;
	height: auto;
	padding: 7px 12px 12px 7px;
}
.popup{
	background-color: @Window/0.95;
	border-radius: 6px;
	border-style: solid;
	border-width: 1px 1px 1px 0px;
	/*You can change this color to any RGBA value or skinned color (for example, '@Warning').
	If this value is '@Black', the custom demo code replaces this color with the primary color of the notification icon.*/
	box-shadow: 2px 2px 12px @Black/0.2;
	border-color: @Black/0.3;
	display: flex;
	flex-direction: row;
}
.content{
	width: 100%;
	display: flex;
	flex-direction: row;
	align-items: center;
	background-color: @Black/0.015;
}
.stripe{
	width: 3px;
	background-color: @Black/0.8;
	height: 100%;
	border-radius: 6px 0px 0px 6px;
}
.message{
	display: flex;
	flex-direction: column;
	padding: 8px;
	font-family: 'Segoe UI';
	color: @WindowText;
}
.icon-container{
	padding: 8px;
}
.icon{
	width: 22px;
	height: 22px;
}
.caption{
	font-size: 11pt;
	font-weight: bold;
	padding: 6px;
}
.text{
	font-size: 10.5pt;
	padding: 0px 6px 6px 6px;
}
.close-button{
	padding: 8px;
	border-radius: 4px 0px 0px 4px;
}
.close-button:hover{
	background-color: @Black/0.1;
}
.close-button:active{
	background-color: @Black/0.2;
}
.close-icon{
	width: 22px;
	height: 22px;
}",
@"<div class='container'>
    <div class='popup'>        	
    	<div class='stripe'></div>
    	<div class='content'>
    		<div class='icon-container'>
        		<img class='icon' src='${SvgImage}'>
    		</div>
        	<div class='message'>
            	<div class='caption'>${Caption}</div>
            	<div class='text'>${Text}</div>
        	</div>
    		<div id='closeButton' class='close-button'>
        		<img class='close-icon' src='message_close'>
    		</div>
    	</div>
    </div>"
//---------------------------------------------------------------------------------------------------------------------------
			));

			templates = dict;
		}

		/// <summary>
		/// The base class receives the alert control's template. The 16x16 image collection set on
		/// HtmlImages supplies the 'message_close' image that the close button's img tag refers to.
		/// </summary>
		public AlertHtmlTemplate(AlertControl control, DialogType dialogType) : base(control.HtmlTemplate)
		{
			this.DialogType = dialogType;

			SvgImageCollection svgImages = new SvgImageCollection();
			svgImages.ImageSize = new System.Drawing.Size(16, 16);

			svgImages.Add("message_close", "image://svgimages/icon builder/actions_delete.svg");
			control.HtmlImages = svgImages;
		}

		public override Result Set(string key = "default")
		{
			var result = new Result();
			// A null key falls back to "default". A key not in the table skips the copy and goes
			// to base.Set unchanged.
			key = key ?? "default";

			if (templates.ContainsKey(key))
			{
				var template = templates[key];

				var html_str = template.HTML;
				var css_str = template.CSS;

				var color_key = ConsoleOut.DialogTypeToDXColorName(DialogType, false);

				// Only the default layout is recolored. The match ignores case, so @Black/0.2
				// becomes the color name followed by /0.2. Any $ in the color name is doubled
				// because Regex.Replace treats $ as a substitution marker.
				if (key == "default") html_str = System.Text.RegularExpressions.Regex.Replace(html_str, "@black", color_key.Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant);

				Templates[key] = (html_str, css_str);
			}

			
			base.Set(key);
			// The returned Result is always new and empty, and the outcome of base.Set is not
			// passed on.
			return result;
		}

		
	}
}
