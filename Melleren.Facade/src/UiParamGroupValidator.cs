/*
 * Validates UI parameter group rows before they are stored. The key must be a string of bounded
 * length that matches UiParamGroupKeyPattern, and the name a string of at least 3 characters
 * within its column limit. The position must be a boxed int, checked by CheckLimits against 0 and
 * int.MaxValue. ValidateRow runs key, name and position in that order and returns the first
 * invalid result. It checks key uniqueness only for a row not yet added to the table.
 */
using System.Data;
using System.Text.RegularExpressions;

using Melleren.Common;

namespace Melleren.Facade
{
    public class UiParamGroupValidator : ValidatorBase
    {
        public UiParamGroupValidator(PlantDocument doc)
            : base(doc)
        {
        }

        #region Validate complete
        /// <summary>
        /// Cells are read through the column indexer, so an empty cell arrives as DBNull and fails
        /// the type checks.
        /// </summary>
        public ValidationResult ValidateRow(PlantDocumentData.UiParamGroupRow row)
        {
            ValidationResult result = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);
            
            if ((result = IsValidUiParamGroupKey(row[doc.UiParamGroup.UiParamGroupKeyColumn])).IsInvalid) return result;
            if ((result = IsValidName(row[doc.UiParamGroup.NameColumn])).IsInvalid) return result;
            if ((result = IsValidPosition(row[doc.UiParamGroup.PositionColumn])).IsInvalid) return result;

            // FindByUiParamGroupKey cannot return a Detached row, so any row found with the key
            // belongs to another group.
            if (row.RowState == System.Data.DataRowState.Detached)
            {
                if ((result = IsUniqueKey(row, row.UiParamGroupKey)).IsInvalid) return result;
            }
            return result;
        }
        #endregion
        #region Validate rules
        public ValidationResult IsValidPosition(object pos)
        {
            ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            // Only a boxed int passes. null, DBNull, or a long or short holding the same number
            // are all reported as a missing position.
            if (!(pos is int))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.UiParamPositionNull;
                res.text = Strings.Find(res.code);
                return res;
            }

            int p = (int)pos;
            int minPos = 0;
            int maxPos = int.MaxValue;

            if (!CheckLimits(p, minPos, maxPos))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.UiParamPositionInv;
                // The message receives 0 and int.MaxValue as the allowed range.
                res.text = string.Format(Strings.Find(res.code), minPos, maxPos);
                return res;
            }

            return res;
        }

        public ValidationResult IsValidUiParamGroupKey(object groupKey)
        {
            ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            if (!(groupKey is string))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.UiParamGroupKeyNull;
                res.text = Strings.Find(res.code);
                return res;
            }

            string key = (string)groupKey;
            Regex keyPattern = new Regex(UiParamGroupKeyPattern);
            int minLength = 1;
            int maxLength = doc.UiParamGroup.UiParamGroupKeyColumn.MaxLength;

            // The lower bound of 1 rejects an empty key. The upper bound comes from the column,
            // because the pattern's run of letters has no length limit.
            if (!CheckLimits(key, minLength, maxLength))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.UiParamGroupKeyInvLength;
                res.text = string.Format(Strings.Find(res.code), minLength, maxLength);
                return res;
            }
            // Example: "_Group1" matches. "Group-1" fails because, unlike report keys, hyphens are
            // not allowed, and "9abc" fails because a letter must come before any digit.
            if (!keyPattern.IsMatch(key))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.UiParamGroupInvPattern;
                res.text = Strings.Find(res.code);
                return res;
            }

            return res;
        }

        public ValidationResult IsValidName(object name)
        {
            ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            if (!(name is string))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.UiParamNameNull;
                res.text = Strings.Find(res.code);
                return res;
            }

            string n = (string)name;
            
            int minLength = 3;
            int maxLength = doc.UiParamGroup.NameColumn.MaxLength;

            if (n.Length > maxLength)
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.UiParamGroupNameToLong;
                res.text = string.Format(Strings.Find(res.code), maxLength);
                return res;
            }

            // A name that is too short is only a Warning here, while a report name of the same
            // length is an Error; a name that is too long is an Error in both.
            if (n.Length < minLength)
            {
                res.level = ErrorLevel.Warning;
                res.code = ValidatinResultCode.UiParamGroupNameToShort;
                res.text = string.Format(Strings.Find(res.code), minLength);
                return res;
            }
            return res;
        }
        #endregion
        #region Validate relations

        /// <summary>
        /// With a null or Detached row, any existing group holding the key is a clash. For a row
        /// already in the table, the key clashes only when it is found on a different row, so a
        /// group may keep its own key.
        /// </summary>
        public ValidationResult IsUniqueKey(PlantDocumentData.UiParamGroupRow row, string groupKey)
        {
            ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            PlantDocumentData.UiParamGroupRow existRow = doc.UiParamGroup.FindByUiParamGroupKey(groupKey);

            if (existRow == null) return res;

            bool newRow = (row == null) || ((row != null) && (row.RowState == DataRowState.Detached));

            if (newRow || (!newRow && existRow != row))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.UiParamGroupKeyNotUnique;
                res.text = Strings.Find(res.code);                
            }

            return res;
        }
        #endregion

        /// <summary>
        /// Optional leading underscores, at least one letter, then up to 50 letters, digits or
        /// underscores.
        /// </summary>
        public const string UiParamGroupKeyPattern = @"^_*[a-zA-Z]+[a-zA-Z_0-9]{0,50}$";
    }
}
