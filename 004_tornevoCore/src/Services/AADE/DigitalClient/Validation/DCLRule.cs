using tornevo.Core.API;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.Services.AADE.DigitalClient.Integration;
using System.Threading;

namespace tornevo.Core.Services.AADE.DigitalClient.Validation
{
    /// <summary>
    /// Represents a validation rule for a Digital Client property, applied under conditions
    /// of client service type and active workflow phase.
    /// </summary>
    public class DCLRule : RuleBase<string, DCLRuleData>
    {
        /// <summary>
        /// Filled lazily on the first call and reused from then on. It is built from whichever
        /// instance came first, which assumes every later instance has the same property set.
        /// </summary>
        private Dictionary<string, AllAttrsMany> _sourceDataPropertiesInfo;

        /// <summary>
        /// This is null whenever EntityValue is not a DigitalClientUpdate. GetSourceValue reads
        /// ActivePhase through it and would then throw.
        /// </summary>
        private DigitalClientUpdate @record => EntityValue as DigitalClientUpdate;


        public DCLRule(string propertyName, DCLRuleData ruleData, RuleEnum ruleType, object entity = null)
            : this(propertyName, (ruleData, ruleType).ToTuple(), entity)
        { }


        public DCLRule(
            string propertyName
            , ClientServiceType? clientServiceType
            , WorkflowPhase? workflowPhase
            , RuleEnum ruleType
            , object entity = null)
            : this(propertyName, new DCLRuleData(clientServiceType, workflowPhase), ruleType, entity)
        { }


        public DCLRule(string entity, (DCLRuleData Data, RuleEnum Condition) condition, object value = null)
            : this(entity, condition.ToTuple(), value)
        { }


        public DCLRule(string entity, Tuple<DCLRuleData, RuleEnum> condition, object value = null)
            : base(entity, condition, value)
        { }


        public override string DescribeEntity(DescriptionStyles style,
            bool onlyWithValue = false,
            ORM.Model.LangEnum lang = ORM.Model.LangEnum._default)
        {
            if (EntityPropertiesInfo.TryGetValue(Entity, out var eAttr))
            {
                return Describable.GetCommonDescription(Entity, eAttr.CommonAttr, style | DescriptionStyles.VerboseValues, lang);
            }

            return "";
        }


        /// <summary>
        /// EnsureInitialized runs the factory at most once per reference stored. Under a race the
        /// factory may run twice, but only one result is kept.
        /// </summary>
        public Dictionary<string, AllAttrsMany> GetSourceDataPropertiesInfo(DigitalClientUpdateData instance) =>
            LazyInitializer.EnsureInitialized(ref _sourceDataPropertiesInfo,
                () => base.GetPropertiesInfo(instance));


        /// <summary>
        /// Validates the Digital Client state against this rule and returns a ResultItem for the violation found,
        /// or null if the rule passes.
        /// </summary>
        /// <param name="entityValue">The Digital Client entity instance to validate</param>
        /// <param name="data">The update data checked against the rule conditions such as ClientServiceType and ActivePhase</param>
        /// <returns>
        /// A ResultItem containing validation error information if the rule is violated, or null if validation passes.
        /// The ResultItem includes the rule description and the affected property name.
        /// </returns>
        /// <remarks>
        /// Validation Process:
        /// 1. First checks that each rule condition property matches either the entity or the update data
        /// 2. If all conditions match, checks the entity value in the update data
        /// 3. Returns validation error if required field is missing or forbidden field is present
        /// 
        /// Rule Types:
        /// - Required: Entity must have a non-null/non-default value
        /// - Empty: Entity must be null/default
        /// - Other rule types are not validated and return null
        /// </remarks>
        internal ResultItem Validate(object entityValue, DigitalClientUpdateData data)
        {
            var result = new Result();
            // Validate writes to shared instance state, so calling it concurrently on one rule can
            // mix up the entity values.
            EntityValue = entityValue;

            var conditionDataPropsInfo = this.Data.GetPropertiesInfo();
            var instancePropsInfo = GetSourceDataPropertiesInfo(data); 
            // Each condition passes if it matches either the entity or the update data. The first
            // condition that matches neither adds an error and stops the loop.
            foreach (var mtp in conditionDataPropsInfo)
            {
                var mtpInfo = mtp.Value.PropInfo;
                // An unset (null) condition is compared by ValueEquals along with the others. The
                // outcome for null depends on ValueEquals, which decides whether an empty
                // condition acts as a wildcard.
                var instanceValue = mtpInfo.GetValue(this.Data);
                var propName = mtp.Key;


                if ((EntityPropertiesInfo.ContainsKey(propName)
                     && ValueEquals(instanceValue, (object)GetSourceValue(EntityPropertiesInfo, mtp), mtp)))
                {
                    continue;
                }


                if ((instancePropsInfo.ContainsKey(propName)
                     && ValueEquals(instanceValue, (object)GetSourceValue(instancePropsInfo, mtp, data), mtp)))
                {
                    continue;
                }


                result.AddError("Property '" + mtp.Key + "' is missing or does not match", field: mtp.Key);
                break;
            }


            // The required/empty check runs only when the condition loop left the result finished.
            // Otherwise the rule does not apply and gives null, not an error.
            if (result.Finished)
            {
                if (instancePropsInfo.TryGetValue(Entity, out var propertyInfo))
                {
                    var value = propertyInfo.PropInfo.GetValue(data);
                    // Default values count as null here, so a Required numeric field that is 0 is
                    // reported as missing.
                    var isNull = value.IsNullOrDefault();

                    if (Condition == RuleEnum.Required && isNull)
                        return new ResultItem(Describe(), API.MessageVisibility.User, null, Entity,
                            null);
                    else if (Condition == RuleEnum.Empty && !isNull)
                        return new ResultItem(Describe(), API.MessageVisibility.User, null, Entity,
                            null);
                }
            }


            // Null here means the rule passed, the rule did not apply, or Entity is not a property
            // of the update data.
            return null;
        }


        private object GetSourceValue(
            Dictionary<string, AllAttrsMany> sourceProps,
            KeyValuePair<string, AllAttrsMany> prop,
            object otherSource = null)
        {
            // ActivePhase is always read from the entity record and never from otherSource, even
            // when checking against the update data.
            if (prop.Key == nameof(@record.ActivePhase))
            {
                return record.ActivePhase;
            }


            // The ContainsKey check is redundant, because TryGetValue already performs it.
            if (sourceProps.ContainsKey(prop.Key) && sourceProps.TryGetValue(prop.Key, out var info))
            {
                // With no otherSource the value is read from the entity record, so the property
                // must exist on that type as well.
                var value = info.PropInfo.GetValue(otherSource ?? record);
                return value;
            }


            return null;
        }


        private string Describe() => base.Describe(ORM.Model.LangEnum._default, style: DescriptionStyles.VerboseValues
            | DescriptionStyles.SHOW_SPECIFIC_CONDITIONS
            | DescriptionStyles.CONDITIONS);
    }
}
