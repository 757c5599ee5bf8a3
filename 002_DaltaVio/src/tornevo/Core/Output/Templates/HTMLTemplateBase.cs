/*
 * Keeps named (styles, template) HTML string pairs and applies one of them to a DevExpress
 * HtmlTemplate. Set looks up a key, passes the pair through the overridable CustomChange, and
 * writes the result to ControlHtmlTemplate only if no errors came back. SetTemplate stores pairs,
 * with null parts falling back to the "default" pair. TileViewTemplates holds a tile-card layout
 * whose ${...} bindings are filled from item properties.
 */
using DaltaVio.DX.Controls;
using DevExpress.Utils;
using DevExpress.Utils.Html;
using DevExpress.Utils.Svg;
using tornevo.Core.API;

namespace tornevo.Core.Output.Templates
{
    public abstract class HTMLTemplateBase
    {
        /// <summary>
        /// Created in the parameterless constructor, which the other constructors chain to, so it
        /// is set on every instance.
        /// </summary>
        public DevExpress.Utils.SvgImageCollection HtmlImages { get; private set; }

        /// <summary>
        /// Included first in the tile styles because the card's dx-class bindings switch icons to
        /// hidden-element when no image is present.
        /// </summary>
        protected static string StyleDefault = @"

      .hidden-element {
          visibility: hidden;
      }
";

        /// <summary>
        /// Reads the "default" pair before storing, so a null styles or body argument takes that
        /// pair's value.
        /// </summary>
        public void SetTemplate(string htmlTemplateStyles, string htmlTemplateBody, string key = "default")
        {
            var (defaultStyles, defaultTempl) = Get("default");

            Templates[key] = (htmlTemplateStyles ?? defaultStyles, htmlTemplateBody ?? defaultTempl);
        }

        public virtual void AddHtmlImages(SvgImageCollection svgimagecol)
        {
            foreach (var image in svgimagecol)
                HtmlImages.Add(image);
        }

        public

        virtual void AddHtmlImage(string key, string imageUri)
        {
            // Resolves the image by its gallery id and stores it under key, the name a template
            // refers to.
            HtmlImages.Add(key, DaltaVio.DX.Controls.DXImage.ById(imageUri));
        }

        /// <summary>
        /// Starts empty; entries come only from SetTemplate or direct assignment.
        /// </summary>
        public Dict<(string, string)> Templates { get; set; } = new();

        /// <summary>
        /// Each part is stored as an array of strings. The default styles combine StyleDefault with
        /// the card rules. The stripe's dx-class binds PriorityName to one of the Info, Disabled,
        /// Low, Medium or High classes, which set the stripe colour.
        /// </summary>
        protected static Dict<(
            string[] styleLines,
            string[] templateLines)> TileViewTemplates = new()
            {
                {"default", (       new string[]{StyleDefault,
                                                 @".container {
			padding:6px;
  }
  :root:select .content{
			background-color:@HighlightAlternate/0.1;
  }
  .card {
			font: 12px 'Fira Code font';
			border-radius:3px;
			background-color:@Window;
			box-shadow:0px 2px 5px 0px #40000000;	
			display:flex;
  }
  .stripe {
			width:6px;
			border-radius:3px 0px 0px 3px;
  }
  .content {
			width:100%;
			padding:12px;
			display:flex;
			flex-direction:column;
  }
  .top-block {
			display:flex;
			flex-direction:row;
  }
  .caption {
			font-size:14px;
			flex-grow:1;
  }
  .description {
			margin-bottom:8px;
			margin-top:6px;
			white-space:pre-line;
			user-select: text;
  }
  .bottom-block {
			display:flex;
			flex-direction:row;
  }
  .bottom-block-near {
			flex-grow:1;
  }
  .members {
			display:flex;
  }
  .initials {
			color: @White;
			font-weight: bold;
			background-color: @Primary;
			border-radius: 100px;
			width: 24px;
			height: 24px;
			display: flex;
			align-items: center;
			justify-content: center;
			margin-left:3px;
  }       
         
  .icon {
			width: 12px;
			height: 12px;
  }

          .status {
              font-size:10px;
              align-self:flex-end;
          }
          .label {
              color:@DisabledText;
          }
             .Disabled {
            color:@DisabledText;
          }

          .Info {background-color: @Success;}
          .Disabled {background-color:@DisabledText;}
          .Low { background-color:@Info; }
          .Medium { background-color:@Warning; }
          .High { background-color:@Danger; }"},

                                      new string[]{

                                              @"<template id=""member-template"">
			<div class=""initials"" title=""${FullName}"">${Initials}</div>
  </template>

  <div class=""container"">
			<div class=""card"">
				<div class=""stripe"" dx-class=""{PriorityName}""></div>
				<div class=""content"">
					<div class=""top-block"">
						<div class=""caption"">${Name}</div>
					</div>
					<div class=""description"">${Description}</div>
					<div class=""bottom-block"">
						<div class=""bottom-block-near"">
							<div><img class=""icon"" src=""${Image1}"" 
    `                 dx-class=""{HasImage1: , hidden-element}""/>
                 <span class=""label"">${Label1} </span><b>${Line1}</b>
            </div>
							<div><img class=""icon"" src=""${Image2}""
                      dx-class=""{HasImage2: , hidden-element}""/>
                 <span class=""label"">${Label2} </span><b>${Line2}</b>
            </div>
						</div>
       <dx-collection class=""members"" Items=""${Members}"" ItemTemplate=""member-template""></dx-collection>
					</div>
				</div>
			</div>
  </div>",
                                        })},
            };

        /// <summary>
        /// Adds an empty HtmlTemplate when the collection is empty, so collection[0] always exists
        /// and becomes the template Set writes to.
        /// </summary>
        protected HTMLTemplateBase(HtmlTemplateCollection collection) : this()
        {
            ControlHtmlTemplates = collection;
            if (collection.Count == 0) collection.Add(new HtmlTemplate());
            ControlHtmlTemplate = collection[0];
        }

        public HTMLTemplateBase(HtmlTemplate control) : this()
        {
            ControlHtmlTemplate = control;
        }

        protected HTMLTemplateBase()
        {
            HtmlImages = new();
        }

        /// <summary>
        /// The default passes the pair through unchanged. An override can rewrite the strings, or
        /// return errors to stop Set from applying them.
        /// </summary>
        protected virtual Result<(string,string)> CustomChange((string htmlStyles, string htmlTemplate) input)
        {
            var o = new Result<(string, string)>();
            o.Object = input;
            return o;
        }

        protected Result CustomChange()
        {
            return new();
        }

        /// <summary>
        /// Set passes the template before the styles to ControlHtmlTemplate.Set, the reverse of how
        /// the pair is stored.
        /// </summary>
        public virtual Result Set(string key = "default")
        {
            var res = new Result();
            var (htmlStyles, htmlTemplate) = Get(key);
            Result<(string htmlStyles, string htmlTemplate)> res_custom = res.CheckValue(CustomChange((htmlStyles, htmlTemplate)));
            if (res_custom.HasErrors) return res;
            ControlHtmlTemplate.Set(htmlTemplate, htmlStyles);
            return res;
        }

        (string htmlStyles, string htmlTemplate) Get(string key = "default") => Templates[key];

        public DialogType DialogType { get; protected set; }
        public object Control { get; protected set; }
        /// <summary>
        /// Assigned only by the two constructors that take a template or a collection.
        /// </summary>
        public HtmlTemplate ControlHtmlTemplate { get; }
        HtmlTemplateCollection ControlHtmlTemplates { get; }
    }
}
