using DaltaVio.Properties;
using DevExpress.XtraEditors.DXErrorProvider;

namespace DaltaVio.DX.Helpers
{
    /// <summary>
    /// Common validation rules
    /// If any of validation rule classes contains an instance of a Validation rule class, the one can reuse
    /// the rule for all validation classes. Check out how it's done for RuleIsNotBlank
    /// </summary>
    public class ValidationRulesHelper
    {
        private static ConditionValidationRule ruleIsNotBlank;
        /// <summary>
        /// Created on first access and shared by every caller, so changing its properties affects
        /// all controls that use it. ErrorText is read from resources only once, at creation.
        /// </summary>
        public static ConditionValidationRule RuleIsNotBlank
        {
            get
            {
                if (ruleIsNotBlank == null)
                {
                    ruleIsNotBlank = new ConditionValidationRule();
                    ruleIsNotBlank.ConditionOperator = ConditionOperator.IsNotBlank;
                    ruleIsNotBlank.ErrorText = Resources.RuleIsNotBlankWarning;
                    ruleIsNotBlank.ErrorType = ErrorType.Critical;
                }
                return ruleIsNotBlank;
            }
        }
    }
}
