/*
 * Represents one ListOfValues entry: a value within a category (Type), with a base-language Name,
 * an order, an optional decimal value, a myDATA code and a parent key. Translated text comes from
 * S, which builds a resource key from Type and Name (or from a caption format) and looks it up in
 * the resource manager. User records skip translation and return Name unchanged. The results are
 * cached in fields guarded by one shared lock. Once a cache is filled, later reads of it return
 * the stored text even when they ask for another language.
 */
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.API.Utils;
using System;

namespace tornevo.Core.ORM.Model
{
    [tornevo.Core.ORM.Model.ClassAttributes(TableName = "ListOfValues")]
    public partial class LOVValue : tornevo.Core.ORM.Model.ORMObject, ITranslatedCaption
    {
        /// <summary>
        /// A new entry starts with Code -1, while the row constructors fill the properties from the
        /// row through the base class.
        /// </summary>
        public LOVValue() { Code = -1; }

        public LOVValue(Dict row) : base(row, null) { }
        public LOVValue(System.Data.DataRow row) : base(row, null) { }

        /// <summary>
        /// Cache shared by TranslatedCaption and by GetCaption for languages other than en.
        /// </summary>
        public string translatedCaption = null;
        /// <summary>
        /// The one lock that guards every translation cache of this object.
        /// </summary>
        private readonly object _translationLock = new object();
        /// <summary>
        /// Cache for GetShortName when it is called with el.
        /// </summary>
        private string translatedNameShort = null;
        /// <summary>
        /// Cache for GetShortName when it is called with any other language.
        /// </summary>
        private string nameShort = null;

        public string? CustomField01 { get; set; }
        public string? CustomField02 { get; set; }

        [ModelAttributesAPI(null)]  
        [ModelAttributes(Field = "lval_code", ApiProvider = APIProviderEnum.PKey)]
        [tornevo.Core.ORM.Model.Attributes.Common("Record Identifier", "Εσωτερικός Κωδικός Εγγραφής")]
        public override int Code { get; set; }

        [tornevo.Core.ORM.Model.ModelAttributes(Field = "lval_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }

        /// <summary>
        /// Used always as the base language caption.
        /// </summary>
        [ModelAttributesAPI(null)]
        [ModelAttributes(Field = "lval_name")]
        [tornevo.Core.ORM.Model.Attributes.Common("Display Name", "Ονομασία Τιμής")]
        public virtual string Name { get; set; }

        public string OriginalName { get; set; }

        [ModelAttributesAPI("TypeName")]
        [ModelAttributes(Field = "lval_typename")]
        [tornevo.Core.ORM.Model.Attributes.Common("Value Category", "Τύπος Λίστας Τιμών")]
        public string Type { get; set; }

        [ModelAttributesAPI("Order")]
        [ModelAttributes(Field = "lval_order")]
        [tornevo.Core.ORM.Model.Attributes.Common("Display Order", "Σειρά Εμφάνισης")]
        public int Order { get; set; }

        [ModelAttributesAPI(null)]
        [ModelAttributes(Field = "lval_value_dec")]
        [Common("Percentage or Rate", "Ποσοστό ή Συντελεστής")]
        public decimal? ValueDecimal { get; set; }

        [ModelAttributesAPI(null)]
        [Common("myDATA Classification Code", "Κωδικός τιμής myDATA")]
        [ModelAttributes(Field = "lval_mydatacode")]
        public virtual string MyDataCode { get; set; }

        [ModelAttributes(Field = "lval_items", SinceVersion = "2.04.70")]
        [ModelAttributesAPI(null)]
        [Common("Numeric value", "Αριθμητική τιμή")]
        public virtual int? Items { get; set; }

        /// <summary>
        /// Has no column mapping, unlike ParentKeyCode below.
        /// </summary>
        [ModelAttributesAPI(null)]
        [Common("Key code", "Κωδικός τιμής")]
        public string KeyCode { get; set; }
        
        [ModelAttributesAPI(null)]
        [ModelAttributes(Field = "lval_parent")]
        [Common("Parent Key code", "Κωδικός τιμής που ανήκει")]
        public string ParentKeyCode { get; set; }

        public int? MyDataCodeInt
        {
            get
            {
                int v = 0;
                // Only a non-blank code that parses as an integer counts. "07" gives 7, while "A1"
                // or whitespace gives null.
                if (HasMyDataCode && int.TryParse(MyDataCode, out v))
                    return v;
                else
                        return null;
            }
        }

        public bool HasMyDataCode => !string.IsNullOrWhiteSpace(MyDataCode);

        /// <summary>
        /// Caption is an alias, so setting it replaces the base-language Name.
        /// </summary>
        public virtual string Caption { get => Name; set => Name = value; }

        [ModelAttributesAPI(null)]
        [Common("Localized Display Name", "Μεταφρασμένη Ονομασία")]
        public string TranslatedCaption
        {
            get
            {
                // The check outside the lock skips locking once the cache is filled. The repeated
                // check inside the lock keeps two threads from both computing the caption.
                if (translatedCaption is null)
                {
                    lock (_translationLock)
                    {
                        if (translatedCaption is null)
                            translatedCaption = GetCaption(CultureName);
                    }
                }
                return translatedCaption;
            }
        }

        /// <summary>
        /// English returns Name directly, without caching. Any other language fills
        /// translatedCaption with the el text from S, so the specific non-English language passed
        /// makes no difference to the result.
        /// </summary>
        public virtual string GetCaption(CultureNamesEnum language)
        {
            if (language == CultureNamesEnum.en) 
                return Name;
            else
            {
                if (translatedCaption is null)
                {
                    lock (_translationLock)
                    {
                        if (translatedCaption is null)
                            translatedCaption = S(CultureNamesEnum.el);
                    }
                }
                return translatedCaption;
            }
        }

        public string CaptionFormat { get; set; }

        /// <summary>
        /// A fresh null local is passed by ref, so this overload computes the text on every call
        /// and never caches it. It passes no suffix.
        /// </summary>
        public string S(CultureNamesEnum lang)
        {
            string text = null;
            return S(lang, "", ref text);
        }

        /// <summary>
        /// A language string is converted by GetCultureName, and the object's CultureName is used
        /// when that yields null.
        /// </summary>
        public string S(string language = null) => S(GetCultureName(language) ?? CultureName);

        /// <summary>
        /// The ref text works as the caller's cache. When it is already set, it is returned
        /// untouched. Otherwise it is filled inside the lock and also returned.
        /// </summary>
        public virtual string S(CultureNamesEnum lang, string suffix, ref string text)
        {
            if (text is null)
            {
                lock (_translationLock)
                {
                    if (text is null)
                    {
                        if (IsUserRecord())
                        {
                            text = Name;
                            return text;
                        }

                        // Invoice and tax types overwrite CaptionFormat on each computation, so a
                        // format set by a caller is replaced for these types.
                        if (Type == "invoicetype" || Type == "invoicetype_expenses")
                        {
                            CaptionFormat = "{Name}";
                        }
                        else if (Type == "taxtype")
                        {
                            CaptionFormat = "TaxTypeEnum_{Name}";
                        }

                        var cf = CaptionFormat;

                        if (cf != null)
                        {
                            // The key is built from the format together with Type, Name and
                            // suffix.
                            var captionkey = tornevo.Core.API.Utils.TextUtils.GenerateCaption<LOVValue>(cf, Type, Name, suffix);
                            text = Translations.S(captionkey, lang.ToString() ?? this.Language, tornevo.Core.API.Resource1.ResourceManager);
                        }
                        else
                        {
                            // Without a format the key is the upper-cased Type and Name plus the
                            // suffix as given. For example, Type "paymethod", Name "cash" and
                            // suffix "#short" give "PAYMETHOD_CASH#short", and with no Type the
                            // key is just "CASH#short".
                            var txtKey = (Type != null ? Type.ToUpper() + "_" : "")
                            + Name.ToUpper() + suffix;
                            text = Translations.S(txtKey, lang.ToString() ?? this.Language, tornevo.Core.API.Resource1.ResourceManager);
                        }
                    }
                }
            }
            return text;
        }

        public string GetShortName(LangEnum language)
        {
            // el (also _default, the same value; this LangEnum has no All) has one cache, and every
            // other language shares a second one. The first language requested in each group fixes
            // the text that group returns.
            if (language == LangEnum.el)
            {
                // The field is passed by ref so that S can skip work when it is already set and
                // fill it inside the lock. The assignment then stores the same string again.
                if (translatedNameShort is null) translatedNameShort = S(tornevo.Core.API.Utils.TranslateUtils.ToCultureNames(language), "#short", ref translatedNameShort);
                return translatedNameShort;
            }
            else
            {
                if (nameShort is null) nameShort = S(tornevo.Core.API.Utils.TranslateUtils.ToCultureNames(language), "#short", ref nameShort);
                return nameShort;
            }
        }
    }
}
