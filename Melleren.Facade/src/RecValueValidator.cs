/*
 * Checks a recorded value against the parameter it belongs to in the plant document. The numeric
 * form must be a double within the parameter's min and max. The original text form must have a
 * length within a range taken from the same min and max cells. Both public checks first look up
 * the parameter, let an empty value pass unless the parameter is mandatory, and return at the
 * first failed step. A value that passes keeps the Unknown code with NoError level. The private
 * helpers turn the parameter row's limit cells into numbers and use open bounds when a cell is
 * empty or not a number.
 */
using System;
using System.Xml.Serialization;

using System.Globalization;

using Melleren.Common;

namespace Melleren.Facade
{
    /// <summary>
    /// RecValueValidator is a class to check parameter values before they are saved to data or xml sources
    /// </summary>
    public class RecValueValidator : ValidatorBase
    {
        public RecValueValidator(PlantDocument doc)
            : base(doc)
        {
        }

        /// <summary>
        /// A missing parameter is an Error, and a missing value on a mandatory parameter is only a
        /// Warning. A value that is not a boxed double is an Error, so an int or decimal fails even
        /// when its number would fit.
        /// </summary>
        public ValidationResult IsValidNumValue(string paramKey, object numValue)
        {
            ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            PlantDocumentData.ParamRow paramRow = doc.Param.FindByParamKey(paramKey);

            if (paramRow == null)
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.RecValueParamNotFound;
                res.text = string.Format(Strings.Find(res.code), paramKey);
                return res;
            }

            // Both null and DBNull count as no value, so a cell read straight from a DataRow is
            // handled like a plain null.
            if (numValue == null || numValue == DBNull.Value)
            {
                if (paramRow.IsMandatory)
                {
                    res.level = ErrorLevel.Warning;
                    res.code = ValidatinResultCode.RecValueIsMandatory;
                    res.text = Strings.Find(res.code);
                }
                return res;
            }

            if (!(numValue is double))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.RecValueNotDouble;
                res.text = Strings.Find(res.code);
                return res;
            }

            double value = (double)numValue;

            // When the parameter row has no usable limits these become double.MinValue and
            // double.MaxValue, and the range test has nothing to reject.
            double min = GetMinValue(paramRow);
            double max = GetMaxValue(paramRow);

            if (!CheckLimits(value, min, max))
            {
                res.level = ErrorLevel.Warning;
                res.code = ValidatinResultCode.RecValueNotInRange;
                // The message template receives the limits as placeholders 0 and 1.
                res.text = string.Format(Strings.Find(res.code), min, max);
                return res;
            }

            return res;
        }

        /// <summary>
        /// Follows the same sequence as IsValidNumValue, but the value must be a string and only
        /// its length is checked. The MinValue and MaxValue cells of the parameter serve as length
        /// limits here.
        /// </summary>
        public ValidationResult IsValidOrgValue(string paramKey, object orgValue)
        {
            ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            PlantDocumentData.ParamRow paramRow = doc.Param.FindByParamKey(paramKey);

            if (paramRow == null)
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.RecValueParamNotFound;
                res.text = string.Format(Strings.Find(res.code), paramKey);
                return res;
            }

            if (orgValue == null || orgValue == DBNull.Value)
            {
                if (paramRow.IsMandatory)
                {
                    res.level = ErrorLevel.Warning;
                    res.code = ValidatinResultCode.RecValueIsMandatory;
                    res.text = Strings.Find(res.code);
                }
                return res;
            }

            if (!(orgValue is string))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.RecValueOrgNotText;
                res.text = Strings.Find(res.code);
                return res;
            }

            string value = orgValue.ToString();

            // Example: a MinValue cell of "-2.7" gives a minimum length of 2. A MaxValue of "500"
            // with an OrgValue column limited to 255 characters gives a maximum of 255.
            int min = GetMinTextLength(paramRow);
            int max = GetMaxTextLength(paramRow);

            if (!CheckLimits(value, min, max))
            {
                res.level = ErrorLevel.Warning;
                res.code = ValidatinResultCode.RecValueOrgNotInRange;
                res.text = string.Format(Strings.Find(res.code), min, max);
                return res;
            }

            return res;
        }

        /// <summary>
        /// Reads the raw cell through the column indexer, so an empty cell reaches ParseValue as
        /// DBNull.
        /// </summary>
        private double GetMinValue(PlantDocumentData.ParamRow paramRow)
        {
            double minVal = ParseValue(paramRow[doc.Param.MinValueColumn]);
            if (!double.IsNaN(minVal)) return minVal;
            return double.MinValue;
        }


        private double GetMaxValue(PlantDocumentData.ParamRow paramRow)
        {
            double maxVal = ParseValue(paramRow[doc.Param.MaxValueColumn]);
            if (!double.IsNaN(maxVal)) return maxVal;
            return double.MaxValue;
        }

        /// <summary>
        /// Takes the absolute value and truncates toward zero, so a negative or fractional limit
        /// still yields a length. An empty or unparsable cell means a minimum of 0.
        /// </summary>
        private int GetMinTextLength(PlantDocumentData.ParamRow paramRow)
        {
            double minVal = ParseValue(paramRow[doc.Param.MinValueColumn]);
            if (!double.IsNaN(minVal)) return (int)Math.Abs(minVal);
            return 0;
        }

        /// <summary>
        /// Caps the length at the OrgValue column's MaxLength; without a usable limit cell that
        /// MaxLength is the maximum.
        /// </summary>
        private int GetMaxTextLength(PlantDocumentData.ParamRow paramRow)
        {
            double maxVal = ParseValue(paramRow[doc.Param.MaxValueColumn]);
            if (double.IsNaN(maxVal)) return doc.RecValue.OrgValueColumn.MaxLength;
            return Math.Min(doc.RecValue.OrgValueColumn.MaxLength, (int)Math.Abs(maxVal));
        }

        /// <summary>
        /// Returns NaN for null, DBNull or text that does not parse, and callers read NaN as "no
        /// limit". Parsing uses the invariant culture with NumberStyles.Any, so "1,000.5" reads as
        /// 1000.5 whatever the user's locale.
        /// </summary>
        private double ParseValue(object o)
        {
            if (o == null || o == Convert.DBNull) return double.NaN;

            double result;
            if (double.TryParse(o.ToString(), System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out result))
                return result;
            else
                return double.NaN;
        }
    }
}
