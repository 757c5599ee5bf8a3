using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model;
using System.Net.Http;

namespace tornevo.Core.DataTypes
{
    /// <summary>
    /// Request to unified search query service for invoices (myDATA) based on arguments
    /// </summary>
    public abstract class InvoiceSearchRequestBase : ORMObject, alneria.Connectivity.IQueryResultExpectations
    {
        /// <summary>
        /// Users evaluation on the total expected matches of query. If statistics indicate less or more matches (than min-max range) on the queried table, a warning will appear. Defaults to -1 (don't check).
        /// </summary>
        public int ExpectedCountMin { get; set; } = -1;

        /// <summary>
        /// Users evaluation on the total expected matches of query. If statistics indicate less or more matches (than min-max range) on the queried table, a warning will appear. Defaults to -1 (don't check).
        /// </summary>
        public int ExpectedCountMax { get; set; } = -1;

        /// <summary>
        /// Parameterless base for the other constructors. ExpectedCountMin and ExpectedCountMax
        /// stay at -1, so no count check applies.
        /// </summary>
        public InvoiceSearchRequestBase() { }

        /// <summary>
        /// Builds a search by the myDATA authentication code alone. All other filters stay null.
        /// </summary>
        public InvoiceSearchRequestBase(string authenticationCode) : this()
        {
            AuthenticationCode = authenticationCode;
        }

        /// <summary>
        /// The unique authentication code assigned by myDATA to the invoice
        /// </summary>
        [ModelQueryProperty(null, expectedCountMax: 1, Order = 30)]
        [Common("The unique authentication code assigned to the invoice by myDATA", "Η συμβολοσειρά αυθεντικοποίησης παρόχου που έχει εκχωρηθεί στο τιμολόγιο από το myDATA")]
        public string AuthenticationCode { get; set; }

        /// <summary>
        /// Builds a search from custom conditions, an optional pagination token and an optional
        /// myDATA mark.
        /// </summary>
        public InvoiceSearchRequestBase(CondsList conds, string tablename, string indexname = null, string nextToken = null, string invoiceMark = null) : this()
        {
            Conditions = conds;
            NextToken = nextToken;
            InvoiceMark = invoiceMark;
        }

        /// <summary>
        /// The VAT number of the owner of the invoices to search for
        /// </summary>
        [ModelAttributesAPI(null, Order = 90)]
        [Common("The VAT number of the owner of the invoices to search for", "Ο ΑΦΜ της οντότητας εκδότης των τιμολογίων που θα αναζητηθούν. Χρησιμοποιείται μόνο σε αναζητήσεις ειδικών ελέγχων")]
        public string OwnerVatNumber { get; set; }

        /// <summary>
        /// The unique myDATA mark
        /// </summary>
        [ModelQueryProperty(null, expectedCountMax: 1, Order = 20)]
        [Common("The unique myDATA code assigned to the invoice.", "Ο μοναδικός αριθμός ΜΑΡΚ που έχει εκχωρηθεί στο τιμολόγιο από το myDATA")]
        public string InvoiceMark { get; set; }

        /// <summary>
        /// The issue date of the invoice to filter from. If empty, the search will apply to all dates.
        /// </summary>
        [ModelAttributesAPI(null, Order = 10)]
        [Common("The starting date for filtering invoices", "Η αρχική ημερομηνία αναζήτησης των τιμολογίων.")]
        public virtual DateTime? InvoiceDateFrom { get; set; }

        /// <summary>
        /// The issue date to filter to. If empty, the search will apply to all dates.
        /// </summary>
        [ModelAttributesAPI(null, Order = 11)]
        [Common("The ending date for filtering invoices", "Η τελική ημερομηνία αναζήτησης των τιμολογίων.")]
        public virtual DateTime? InvoiceDateTo { get; set; }

        /// <summary>
        /// Additional search conditions to filter records during query.
        /// </summary>
        [ModelAttributesAPI(null, Order = 99)]
        [Common("Custom search conditions for filtering the invoices", "Συνθήκες αναζήτησης παραστατικών.")]
        public CondsList Conditions { get; set; }

        /// <summary>
        /// Number of results to return. Defaults to null (no limit).
        /// </summary>
        [ModelAttributesAPI(null, Order = 100)]
        [Common("The maximum number of records to return in the search result", "Ο μέγιστος επιθυμητός αριθμός εγγραφών που θα επιστραφούν στο αποτέλεσμα της αναζήτησης")]
        public int? MaxRecords { get; set; }

        /// <summary>
        /// The next token for continuing searches from a specific point
        /// </summary>
        [ModelAttributesAPI(null, Order = 110)]
        [Common("Pagination token for continuing searches", "Ο κωδικός σελιδοποίησης για συνέχιση της αναζήτησης")]
        public string NextToken { get; set; }

        /// <summary>
        /// Adds a condition to be checked when executing a query. It assures that the property that will be queried has not any aliases (additional field names when serializing the original property).
        /// </summary>
        /// <typeparam name="TCond"></typeparam>
        /// <param name="parameterName"></param>
        /// <param name="op"></param>
        /// <param name="value"></param>
        public virtual void AddCondition<TCond>(string parameterName, MatchOp op, string value) where TCond : Conds, new()
        {
            // Conditions is created on first use as an And group, so every added condition must
            // hold for a record to match.
            if (Conditions == null) Conditions = new CondsList(CondOp.And);
            var pName = parameterName;
            // If the API attribute declares an additional field name, the condition targets that
            // name instead of the property name.
            var additionalField = GetModelAttr<ModelAttributesAPI>(parameterName).AdditionalField;
            if (additionalField != null) pName = additionalField;
            TCond cond = GetConditionsForParameter<TCond>(pName, op, value);
            Conditions.Add(cond);
        }

        /// <summary>
        /// Builds a condition to be returned for execution of the query after checking every property aliases.
        /// </summary>
        /// <typeparam name="TResultConds"></typeparam>
        /// <param name="parameterName"></param>
        /// <param name="op"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual TResultConds GetConditionsForParameter<TResultConds>(string parameterName, MatchOp op, string value) where TResultConds : Conds, new()
        {
            // A single Cond is wrapped in an And group, so the result matches exactly that one
            // field comparison.
            Conds conds = new Conds(CondOp.And, new[] { new Cond
            {
                FieldName = parameterName,
                Op = op,
                Value = value
            }});
            // The "as" cast yields null when TResultConds is a type derived from Conds. Overrides
            // that use a derived type must build that type themselves.
            return conds as TResultConds;
        }

        /// <summary>
        /// Converts the searching arguments into generic query result options
        /// </summary>
        /// <returns><see cref="tlk.Connectivity.QueryResultOptions"/></returns>
        public alneria.Connectivity.QueryResultOptions ToQueryResultOptions()
        {
            var resOptions = new alneria.Connectivity.QueryResultOptions();
            // Attribute-based limits are applied to the expected counts first, because
            // ExpectedCountMax is read below.
            ModelQueryPropertyAttribute.LimitTotalExpectedCounts(this);
            // Only positive values narrow the limit, and a negative LimitMatchingRecords means no
            // limit. With MaxRecords 50 and the limit at -1, the limit becomes 50.
            // ExpectedCountMax 20 then lowers it to 20, so the smaller value always wins.
            if (MaxRecords > 0 && (resOptions.LimitMatchingRecords < 0 || resOptions.LimitMatchingRecords > MaxRecords)) resOptions.LimitMatchingRecords = MaxRecords.Value;
            if (ExpectedCountMax > 0 && (resOptions.LimitMatchingRecords < 0 || resOptions.LimitMatchingRecords > ExpectedCountMax)) resOptions.LimitMatchingRecords = ExpectedCountMax;
            // An empty token is left unset, so the search starts from the first page.
            if (!API.Utils.TextUtils.IsEmpty(NextToken)) resOptions.NextToken = NextToken;
            return resOptions;
        }

        /// <summary>
        /// Based on the original field name, gets an attribute of type TAttr which is mapped to this field.
        /// </summary>
        /// <typeparam name="TAttr"></typeparam>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        protected TAttr GetModelAttr<TAttr>(string parameterName) where TAttr : ModelAttributes
        {
            // Property names are matched ignoring case and the first match wins. When nothing
            // matches, Value is null and the method returns null.
            var attrs = DBMetaData.PropertyAttributesMany.FirstOrDefault(x => x.Key.Name.EqNoCase(parameterName))
                .Value; // may be any attribute
            if (attrs != null && attrs.GetOfType<TAttr>() is TAttr ret) return ret;
            return null;
        }
    }
}
