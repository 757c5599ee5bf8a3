/*
 * Defines the condition objects for Digital Client validation rules: an active workflow phase and
 * a client service type, with a return-location field on the concrete class. DCLRule.Validate
 * walks this object's property map and checks each condition value against the validated entity or
 * the update data. The description overrides put a Greek prefix in front of each condition's text
 * and join the phrases without the pair connector.
 */
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using static tornevo.Core.ORM.DataProvision;
using static tornevo.Core.API.Utils.TextUtils;

namespace tornevo.Core.Services.AADE.DigitalClient.Validation
{
    /// <summary>
    /// Rule data object used to define conditions for Digital Client validation rules.
    /// This object encapsulates the conditions under which validation rules should be applied.
    /// </summary>
    public class DCLRuleData : DCLRuleDataBase
    {
        public DigitalClientUpdateData UpdateData { get; set; }

        /// <summary>
        /// Always creates a fresh empty DigitalClientUpdateData, so UpdateData is not null right
        /// after construction.
        /// </summary>
        public DCLRuleData(ClientServiceType? clientServiceType, WorkflowPhase? workflowPhase) : base()
        {
            this.ClientServiceType = clientServiceType;
            this.ActivePhase = workflowPhase;
            this.UpdateData = new DigitalClientUpdateData();
        }


        /// <summary>
        /// Copies service type and phase from the record, so a null record throws before any
        /// condition is set.
        /// </summary>
        public DCLRuleData(DigitalClientBase record) :
            this(record.ClientServiceType, record.ActivePhase)
        {
        }


        [CommonAttribute("Vehicle return location address", "Διεύθυνση Επιστροφής Οχήματος", (DescriptionStyles)170, 20)]
        [ModelPropertyAPI(provision: ReadMulti)]
        public string VehicleReturnLocation { get; set; }
    }

    /// <summary>
    /// Base class for the conditions of Digital Client validation rules: the active workflow phase
    /// and the type of service business.
    /// </summary>
    public abstract class DCLRuleDataBase : Describable, IRuleData
    {
        /// <summary>
        /// DCLRule.Validate enumerates this map; each entry's value is a condition that must match.
        /// </summary>
        public Dictionary<string, AllAttrsMany> GetPropertiesInfo() => base.GetPropertiesInfo(null);


        [CommonAttribute("Current phase", "Φάση ενεργειών", (DescriptionStyles)170, 10)]
        [ModelPropertyAPI(provision: ReadMulti)]
        public WorkflowPhase? ActivePhase { get; set; }


        [CommonAttribute("Type of service business", "Τύπος Πελατολογίου", (DescriptionStyles)170, 20)]
        [ModelPropertyAPI(provision: ReadMulti)]
        public ClientServiceType? ClientServiceType { get; set; }


        /// <summary>
        /// Always passes false for useConnectorIfPair, whatever the caller asked for.
        /// </summary>
        protected override string JoinPhrases((string, string)[] _phrases, DescriptionStyles style,
            ORM.Model.LangEnum lang, bool useConnectorIfPair = true)

            => base.JoinPhrases(_phrases, style, lang, false);


        protected override string PostDescribePhrase(string propName, string text, ORM.Model.LangEnum lang = 0)
        {
            // Blank text is returned unchanged, so an unset condition never gets a dangling
            // prefix.
            if (!String.IsNullOrWhiteSpace(text))
            {
                // For example, phase text "X" becomes "κατά τη X"; service type text "Y" becomes
                // "για Y".
                if (propName.EqNoCase(nameof(ActivePhase)))
                    return $"κατά τη {text}";

                if (propName.EqNoCase(nameof(ClientServiceType)))
                    return $"για {text}";
            }

            return text;
        }


        public override string Describe(
            ORM.Model.LangEnum lang = 0
            , DescriptionStyles style = DescriptionStyles.CONDITION
            , bool onlyWithValue = false)
            => base.Describe(lang, style, onlyWithValue);
    }
}
