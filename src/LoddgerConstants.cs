/*
 * Holds shared string constants in two groups. The first group is short form codes that line up
 * with the keys in FormTypes. The second group is keyword strings for conditions, operators,
 * functions and a target. This class only declares these values and attaches no behaviour to them.
 */
namespace SBRMapping
{
    public class LoddgerConstants
    {
        /// <summary>
        /// Each of these codes except "EX" is a key in FormTypes. For example,
        /// FORM_TYPE_BUSINESS_ACTIVITY_STATEMENT "BA" and FORM_TYPE_INSTALLMENT_ACTIVITY_STATEMENT
        /// "IA" both resolve to "AS" there.
        /// </summary>
        public const string FORM_TYPE_COMPANY_TAX_RETURN = "EC";
        public const string FORM_TYPE_PARTNERSHIP_TAX_RETURN = "EP";
        public const string FORM_TYPE_FUNDINCOME_TAX_RETURN= "EF";
        public const string FORM_TYPE_TRUST_TAX_RETURN = "ET";
        public const string FORM_TYPE_SMSFAR_TAX_RETURN = "MS";
        public const string FORM_TYPE_FBT_TAX_RETURN = "EB";
        public const string FORM_TYPE_ITR_TAX_RETURN = "EI";
        public const string FORM_TYPE_BUSINESS_ACTIVITY_STATEMENT = "BA";
        public const string FORM_TYPE_INSTALLMENT_ACTIVITY_STATEMENT = "IA";
        public const string FORM_TYPE_ODRPT = "ODRPT";
        public const string FORM_TYPE_GRPT = "GRPT";
        public const string FORM_TYPE_MRPTS = "MRPTS";
        public const string FORM_TYPE_RE= "RE";
        public const string FORM_TYPE_RN = "RN";
        public const string FORM_TYPE_AD = "AD";
        public const string FORM_TYPE_DT = "DT";
        public const string FORM_TYPE_DD_ADD = "DA";
        public const string FORM_TYPE_DD_CANCEL = "DD";
        public const string FORM_TYPE_CHTWTHHLD = "TD";
        public const string FORM_TYPE_IEE_STANDALONE = "YY";
        public const string FORM_TYPE_FTER_STANDALONE = "XX";
        public const string FORM_TYPE_MAT = "MAT";
        /// <summary>
        /// "EX" has no FormTypes entry, so GetNameByType returns "Other" for it, and
        /// GetClientTypeByMainForm returns "".
        /// </summary>
        public const string FORM_TYPE_EX = "EX";

        /// <summary>
        /// Keyword values do not always echo their constant names. OPERATOR_ADD_SUBSTRACT is
        /// "Operator", VALUE_ADD_SUBSTRACT is "Sub", and TARGET_ELS is "ELSValue". Compare against
        /// the value, not the name.
        /// </summary>
        public const string CONDITION_NOT_NULL_OR = "NotNullOR";
        public const string VALUE_PERCENTAGE = "Per";

        /// <summary>
        /// These two keywords end with a "|" separator, unlike every other keyword here.
        /// </summary>
        public const string VALUE_SUBSTRING = "SUBSTRING|";
        public const string OPERATOR_LEFT_PAD = "LEFTPAD|";
        public const string CONDITION_NULL = "Null";
        public const string VALUE_MAINFORM_TYPE = "MainFormType";
        public const string OPERATOR_ADD_SUBSTRACT = "Operator";
        public const string OPERATOR_CONCATENATE = "OperatorConcatenate";
        public const string VALUE_ADD_SUBSTRACT = "Sub";
        public const string CONDITION_NOT_NULL_AND = "NotNullAND";
        public const string CONDITION_NOT_NULL = "NotNull";
        public const string CONDITION_EQUAL = "Equal";
        public const string CONDITION_NOT_EQUAL = "NotEqual";
        public const string CONDITION_VALUE_EQUAL = "ValueEqual";
        public const string CONDITION_VALUE_NOT_EQUAL = "ValueNotEqual";
        public const string OPERATOR_LOWER = "Lower";
        public const string OPERATOR_UPPER = "Upper";
        public const string FUNCTION_LENGTH = "Length";
        public const string FUNCTION_LENGTHOFLEFTZEROSREMOVAL = "LengthOfLeftZerosRemoval";
        public const string TARGET_ELS = "ELSValue";
        public const string CONDITION_GREATER_THAN = "GreaterThan";
    }
}
