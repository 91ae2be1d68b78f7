/*
 * Checks the fields of a ParamRow against the Param and ParamGroup tables of the PlantDocument it
 * was built with. ValidateRow runs one field check per column in a fixed order and stops at the
 * first result that IsInvalid reports, then, for a detached row only, looks for another row with
 * the same key. Each check starts from a NoError result with code Unknown and, at its first failed
 * test, fills in level, code and a text from Strings.Find, often formatted with the limit that was
 * broken. Most length limits are read from the Param table's column MaxLength at call time, while
 * expressions use MaxExpressionLength and key aliases use a fixed ParamInfoData constant.
 * IsValidParameterKeyAlias, IsValidFormatString and IsValidColCaption are not called by
 * ValidateRow, and the list of supported aggregate names is copied once per validator instance.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Collections.Generic;

using Melleren.Common;
using static Melleren.Common.PlantDocumentData;


namespace Melleren.Facade
{
	/// <summary>
	/// A validator that handles validation of rows in the Table Param of the PlantDocument.
	/// </summary>
	public class ParamValidator : ValidatorBase
	{
        // Regular expression that defines a valid ParamKey
        public const string ParamKeyPattern = @"^_*[a-zA-Z]+[a-zA-Z_0-9]{0,50}$";

        /// <summary>
        /// Expressions are limited by this constant rather than by a column MaxLength.
        /// </summary>
        public const int MaxExpressionLength = 1024;

        #region Constructor

        /// <summary>
        /// The document passed here is the doc that every check reads for column limits and for key
        /// lookups in the Param and ParamGroup tables.
        /// </summary>
        public ParamValidator(PlantDocument doc) : base(doc) { }

        #endregion

        #region Validation

        #region Row and field validation methods

        /// <summary>
        /// Fields are checked in column order and the first failing result is returned. The
        /// uniqueness check runs last and only for a detached row.
        /// </summary>
        public ValidationResult ValidateRow(ParamRow row)
        {
            // Each check below overwrites this value. When every check passes, the result returned
            // comes from the last check that ran: IsValidDescription for an attached row, or
            // IsUniqueKey for a detached one. So a warning from an earlier check, such as a short
            // name, is replaced by later results unless IsInvalid counts warnings.
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            // Indexing the row by column gives the raw stored object, so a missing value reaches
            // each check as DBNull rather than as null or an empty string.
            if ((result = IsValidParamKey(row[doc.Param.ParamKeyColumn])).IsInvalid)
            {
                return result;
            }
            // This looks up the group in the ParamGroup table of the same document, so a row whose
            // group has not been added yet fails here.
            if ((result = IsValidParamGroupKey(row[doc.Param.ParamGroupKeyColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidPosition(row[doc.Param.PositionColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidName(row[doc.Param.NameColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidDefaultValue(row[doc.Param.DefaultValueColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidParamType(row[doc.Param.ParamTypeColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidParamUnit(row[doc.Param.ParamUnitColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidSelectionList(row[doc.Param.SelectionListColumn])).IsInvalid)
            {
                return result;
            }
            // Minimum and maximum are checked one at a time. No step compares the two values with
            // each other.
            if ((result = IsValidMinValue(row[doc.Param.MinValueColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidMaxValue(row[doc.Param.MaxValueColumn])).IsInvalid)
            {
                return result;
            }
            // The expression limit is the constant MaxExpressionLength, not the column's
            // MaxLength.
            if ((result = IsValidExpression(row[doc.Param.ExpressionColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidAggregates(row[doc.Param.AggregatesColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidDescription(row[doc.Param.DescriptionColumn])).IsInvalid)
            {
                return result;
            }

            // The typed ParamKey property is read only after IsValidParamKey has passed, so the
            // column holds a string at this point. For an attached row the lookup would find the
            // row itself, which is why only detached rows are checked.
            if (row.RowState == DataRowState.Detached)
            {
                if ((result = IsUniqueKey(row, row.ParamKey)).IsInvalid)
                {
                    return result;
                }
                return result;
            }
            
            return result;
        }

        public ValidationResult IsValidParamKey(object paramKey)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            // DBNull, null and any value that is not a string, such as a boxed int, all get the
            // same ParamKeyNull error.
            if (!(paramKey is string))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamKeyNull;
                result.text = Strings.Find(result.code);
                return result;
            }

            string value = (string)paramKey;
            Regex regExPattern = new Regex(ParamKeyPattern);

            // The lower limit is one character and the upper limit is the ParamKey column's
            // MaxLength. Both values are inserted into the length message.
            int min = 1;
            int max = doc.Param.ParamKeyColumn.MaxLength;
            if (!CheckLimits(value, min, max))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamKeyInvLength;
                result.text = string.Format(Strings.Find(result.code), min, max);
                return result;
            }
            // The pattern is tested only after the length passes. For example "_p2" matches, while
            // "2p" fails because it starts with a digit and "__" fails because it has no letter.
            if (!regExPattern.IsMatch(value))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamKeyInvPattern;
                result.text = Strings.Find(result.code);
                return result;
            }

            return result;
        }

        /// <summary>
        /// Because || short-circuits, the cast and the table lookup run only when the value is a
        /// string, so DBNull never reaches FindByParamGroupKey.
        /// </summary>
        public ValidationResult IsValidParamGroupKey(object paramGroupKey)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            // The group key must be a string that names an existing ParamGroup row. A null, DBNull
            // or unknown key all give the same error.
            if (!(paramGroupKey   is string) ||
                (doc.ParamGroup.FindByParamGroupKey((string)paramGroupKey) ==  null))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamInvParamGroup;
                result.text = Strings.Find(result.code);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidPosition(object pos)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            // Both DBNull and null count as a missing position.
            if ((pos == Convert.DBNull) || (pos == null))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamPositionNull;
                result.text = Strings.Find(result.code);
                return result;
            }

            // Text input such as "12" is converted to int. Text that cannot be converted stays a
            // string and fails the int check below.
            if (pos is string) pos = TryConvertPosition( (string)pos);

            // These limits are used both in the range test and in the text of both position
            // errors, so the message always shows 0 and int.MaxValue.
            int min = 0;
            int max = int.MaxValue;

            // Position must be of an integral numeric datatype
            if (! (pos is int) )
            {
                // Only a boxed int passes. A long 5L, a double 3.0 or text that could not be
                // converted all get this error, with the same code as an out-of-range value.
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamPositionInv;
                result.text = string.Format(Strings.Find(result.code), min ,max);
                return result;
            }

            // Any non-negative int is accepted, so the range is 0 to int.MaxValue.
            if (!CheckLimits((int)pos, min, max))
            {
                // Only a negative int such as -1 can fail here, because the upper limit is
                // int.MaxValue.
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamPositionInv;
                result.text = string.Format(Strings.Find(result.code), min, max);
                return result;
            }

            return result;
        }
        //---------------------------------------------------------------------
        private object TryConvertPosition(string s)
        {
            // The input string is returned unchanged on every failure, so the caller's type test
            // can reject it.
            if (string.IsNullOrEmpty(s)) return s;
            // Only text that StringUtil.IsUnsignedInt accepts goes on to the conversion.
            if (!StringUtil.IsUnsignedInt(s)) return s;

            try
            {
                // An unsigned digit string that is too large for int, for example "3000000000",
                // makes Convert.ToInt32 throw, and the catch returns the string.
                return Convert.ToInt32(s);
            }
            catch
            {
                return s;
            }
        }

        public ValidationResult IsValidName(object name)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            // DBNull, null and values that are not strings all get ParamNameNull.
            if (!(name is string))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamNameNull;
                result.text = Strings.Find(result.code);
                return result;
            }

            string value = (string)name;

            // The upper limit is tested first, so a value gets at most one of the two messages.
            // For example a two-character name such as "ab" is below the minimum of 3 and gets
            // only a warning, while a name over the column's MaxLength is an error.
            int min = 3;
            int max = doc.Param.NameColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamNameToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }
            if (value.Length < min)
            {
                result.level = ErrorLevel.Warning;
                result.code = ValidatinResultCode.ParamNameToShort;
                result.text = String.Format(Strings.Find(result.code), min);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidDefaultValue(object def)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            // A missing default value is allowed and returns the NoError result.
            if ((def == Convert.DBNull) || (def == null))
            {
                return result;
            }

            // A value that is not a string is treated as empty, so it passes the length check.
            string value = def is string ?(string)def : string.Empty;

            // Only the length is checked. The content of the default value is not compared with
            // the parameter type or with the minimum or maximum.
            int max = doc.Param.DefaultValueColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamDefValueToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidParamType(object paramType)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            // A missing parameter type is allowed.
            if ((paramType == Convert.DBNull) || (paramType == null))
            {
                return result;
            }

            // An empty type means no type was given and is accepted. Otherwise only
            // "System.Double" or "System.String" is accepted, in any letter case.
            string value = paramType is string ? (string)paramType : string.Empty;
            if (value.Length == 0) return result;

            if (value.Equals("System.Double", StringComparison.OrdinalIgnoreCase)) return result;
            if (value.Equals("System.String", StringComparison.OrdinalIgnoreCase)) return result;

            // Any other text, for example "System.Int32", gets an error whose message includes the
            // rejected value.
            result.level = ErrorLevel.Error;
            result.code = ValidatinResultCode.ParamParamTypeInv;
            result.text = string.Format(Strings.Find(result.code), value);
            return result;
        }

        public ValidationResult IsValidParamUnit(object paramUnit)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            // The unit is optional, and only its length is limited.
            if ((paramUnit == Convert.DBNull) || (paramUnit == null))
            {
                return result;
            }

            string value = paramUnit is string ? (string)paramUnit : string.Empty;

            int max = doc.Param.ParamUnitColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamParamUnitToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidSelectionList(object sel)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            if ((sel == Convert.DBNull) || (sel == null))
            {
                return result;
            }

            string value = sel is string ? (string)sel : string.Empty;

            // The selection list is checked only for length. Its entries are not split or compared
            // with the default value.
            int max = doc.Param.SelectionListColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamSelectionListToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidParameterKeyAlias(object paramKey)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            // ValidateRow does not call this check. A missing alias is accepted.
            if ((paramKey == Convert.DBNull) || (paramKey == null))
            {
                return result;
            }

            string value = paramKey is string ? (string)paramKey : string.Empty;

            // This length limit is the fixed ParamInfoData.MaxParamKeyAliasLenght, not a column MaxLength.
            if (value.Length > Melleren.Common.Data.ParamInfoData.MaxParamKeyAliasLenght)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamKeyAliasToLong;
                result.text = String.Format(Strings.Find(result.code), Melleren.Common.Data.ParamInfoData.MaxParamKeyAliasLenght);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidMinValue( object oMin)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            // A missing minimum is accepted with NoError.
            if ((oMin == Convert.DBNull) || (oMin == null))
            {
                return result;
            }

            // A value that is not a string, such as a boxed double, becomes empty and so passes
            // both the length test and the numeric test.
            string value = oMin is string ? (string)oMin : string.Empty;

            int max = doc.Param.MinValueColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamMinValueToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }

            // An empty value is allowed. A value that is not numeric is only a warning, so the row
            // can still be saved.
            if ((value.Length > 0) && (!StringUtil.IsNumeric(value, true)))
            {
                result.level = ErrorLevel.Warning;
                result.code = ValidatinResultCode.ParamMinValueNotNum;
                result.text = Strings.Find(result.code);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidMaxValue( object oMax)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            if ((oMax == Convert.DBNull) || (oMax == null))
            {
                return result;
            }

            // As with the minimum, a value that is not a string becomes empty and passes.
            string value = oMax is string ? (string)oMax : string.Empty;

            int max = doc.Param.MaxValueColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamMaxValueToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }

            // This follows the same rule as the minimum value. Nothing checks that the minimum is
            // at most the maximum.
            if ((value.Length > 0) && (!StringUtil.IsNumeric(value, true)))
            {
                result.level = ErrorLevel.Warning;
                result.code = ValidatinResultCode.ParamMaxValueNotNum;
                result.text = Strings.Find(result.code);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidExpression(object exp)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            // A missing expression is allowed. Only the length is checked here, so the
            // expression's syntax is not parsed.
            if ((exp == Convert.DBNull) || (exp == null))
            {
                return result;
            }

            string value = exp is string ? (string)exp : string.Empty;

            int max = MaxExpressionLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamExpressionToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }

            return result;
        }

        /// <summary>
        /// ValidateRow does not call this check. The length limit is an error, while bad characters
        /// are only a warning.
        /// </summary>
        public ValidationResult IsValidFormatString(object fmt)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            if ((fmt == Convert.DBNull) || (fmt == null))
            {
                return result;
            }

            string value = fmt is string ? (string)fmt : string.Empty;

            int max = doc.Param.FormatStringColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamFormatStringToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }

            // Every character must be one of 0, #, comma or dot, so "#,##0.00" passes and "0.0%"
            // fails. An empty format string passes, because the loop in CheckFormat never runs.
            string validChars = "0#,.";
            if (!CheckFormat(value, validChars))
            {
                result.level = ErrorLevel.Warning;
                result.code = ValidatinResultCode.ParamFormatStringInv;
                result.text = String.Format(Strings.Find(result.code), validChars);
                return result;
            }

            return result;
        }
        /// <summary>
        /// This scans each character and returns false at the first one that validChars does not
        /// contain.
        /// </summary>
        private bool CheckFormat(string s, string validChars)
        {
            foreach (char c in s)
            {
                int index = validChars.IndexOf(c);
                if (index < 0) return false;
            }
            return true;
        }

        /// <summary>
        /// ValidateRow does not call this check. Missing captions are allowed and only the length
        /// is limited.
        /// </summary>
        public ValidationResult IsValidColCaption(object caption)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            if ((caption == Convert.DBNull) || (caption == null))
            {
                return result;
            }

            string value = caption is string ? (string)caption : string.Empty;

            int max = doc.Param.ColCaptionColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamColCaptionToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidAggregates(object aggr)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            if ((aggr == Convert.DBNull) || (aggr == null))
            {
                return result;
            }

            // A value that is not a string becomes an empty list, which IsValidAggregateList
            // accepts.
            string value = aggr is string ? (string)aggr : string.Empty;

            int max = doc.Param.AggregatesColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamAggregatesToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }


            // The length limit is checked first, so an over-long list gets the length error even
            // if it also has unsupported names.
            string unsupported;
            // An unsupported name is only a warning. The message names the first unsupported entry
            // it finds.
            if (!IsValidAggregateList(value, out unsupported))
            {
                result.level = ErrorLevel.Warning;
                result.code = ValidatinResultCode.ParamAggrNotSupported;
                result.text = string.Format(Strings.Find(result.code), unsupported);
                return result;
            }

            return result;
        }

        /// <summary>
        /// This method is public and can check a list on its own. Whenever it returns true,
        /// unsupported is left as null.
        /// </summary>
        public bool IsValidAggregateList(string sList, out string unsupported)
        {
            unsupported = null;
            // Null or empty means no aggregates and is valid.
            if (string.IsNullOrEmpty(sList)) return true;

            // Entries are separated by commas and trimmed before lookup, so "Sum, Avg" checks
            // "Sum" and "Avg". The lookup is case-sensitive, and an empty entry such as the one in
            // "Sum,," is valid only if the supported list contains "".
            foreach (string s in sList.Split(','))
            {
                if (!Aggregates.Contains(s.Trim()))
                {
                    // The reported name is the trimmed entry, so for "Sum, Foo" the message names
                    // "Foo".
                    unsupported = s.Trim();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This stays null until the Aggregates property is read for the first time. After that,
        /// changes to ParamDataTable.SuppotedAggregates are not seen by this instance.
        /// </summary>
        private List<string> m_aggregates;
        /// <summary>
        /// The supported list is copied from ParamDataTable.SuppotedAggregates on first use and
        /// cached for the lifetime of this validator.
        /// </summary>
        private List<string> Aggregates
        {
            get
            {
                if (m_aggregates == null)
                {
                    m_aggregates = new List<string>(ParamDataTable.SuppotedAggregates);
                }

                return m_aggregates;
            }
        }

        /// <summary>
        /// A missing description is allowed, and only its length is checked.
        /// </summary>
        public ValidationResult IsValidDescription(object desc)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            if ((desc == Convert.DBNull) || (desc == null))
            {
                return result;
            }

            string value = desc is string ? (string)desc : string.Empty;

            int max = doc.Param.DescriptionColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamDescToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }

            return result;
        }

        //
        // Helper functions for special cases
        //
        public ValidationResult IsUniqueKey(ParamRow row, string paramKey)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            ParamRow targetRow = doc.Param.FindByParamKey(paramKey);

            // If no row has this key, the key is unique whatever state the given row is in.
            if (targetRow == null) return result;

            // A null row is treated like a detached one, so any row found with the key is reported
            // as a duplicate.
            bool isNewRow = (row == null) ||
                            (row != null && row.RowState == DataRowState.Detached);

            // Same rule as for layers. A detached or null row conflicts with any existing row that
            // has this key, and an attached row conflicts only with a different row.
            if (isNewRow || (!isNewRow && targetRow != row))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.ParamKeyNotUnique;
                result.text = Strings.Find(result.code);
            }

            // When the row that was found is the attached row itself, the result keeps NoError
            // with code Unknown.
            return result;
        }

        #endregion

        #endregion

	}
}
