/*
 * Checks the fields of a Layer table row in the plant document and reports each outcome as a
 * ValidationResult with a level, a code and a message text from Strings. ValidateRow runs the key,
 * name and description checks in that order and returns the first result that reports itself
 * invalid. Each field check also works alone on a raw column value, so it takes object and treats
 * any non-string, such as null or DBNull, as missing. Key uniqueness is checked against the
 * document's Layer table, and only for rows not yet added to it.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using static Melleren.Common.PlantDocumentData;

namespace Melleren.Facade
{
    /// <summary>
    /// A validator that handles validation of rows in the Table Layer of the
    /// PlantDocument.
    /// </summary>
    public class LayerValidator : ValidatorBase
    {
        // Regular expression that defines a valid key
	public const string LayerKeyPattern = @"^_*[a-zA-Z]+[a-zA-Z_0-9]{0,50}$";

        #region Constructor

        public LayerValidator(PlantDocument doc) : base(doc) { }

        #endregion

        #region Validation

        #region Row and field validation methods

        public ValidationResult ValidateRow(LayerRow row)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);
            
            if ((result = IsValidLayerKey(row[doc.Layer.LayerKeyColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidName(row[doc.Layer.NameColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidDescription(row[doc.Layer.DescriptionColumn])).IsInvalid)
            {
                return result;
            }

            // A detached row is not in the Layer table yet, so any row found there with the same
            // key is a different one. Rows that are already attached skip this check here.
            if (row.RowState == DataRowState.Detached)
            {
                if ((result = IsUniqueKey(row, row.LayerKey)).IsInvalid)
                {
                    return result;
                }
                return result;
            }

            return result;
        }

        public ValidationResult IsValidLayerKey(object layerKey)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            if (! (layerKey is string))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.LayerKeyNull;
                result.text = Strings.Find(result.code);
                return result;
            }

            string value = (string)layerKey;
            Regex regExPattern = new Regex(LayerKeyPattern);

            // The length check runs before the pattern. An empty string therefore gets the length
            // message, with 1 and the column's MaxLength formatted in, rather than the pattern
            // message.
            int min = 1;
            int max = doc.Layer.LayerKeyColumn.MaxLength;
            if (!CheckLimits(value, min, max))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.LayerKeyInvLength;
                result.text = string.Format(Strings.Find(result.code), min, max);
                return result;
            }

            if (!regExPattern.IsMatch(value))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.LayerKeyInvPattern;
                result.text = Strings.Find(result.code);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidName(object name)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            if (! (name is string))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.LayerNameNull;
                result.text = Strings.Find(result.code);
                return result;
            }

            string value = (string)name;

            // The upper bound is checked first and gives an Error. A name shorter than three
            // characters, including an empty one, only gets a Warning; for example, "ab" yields
            // LayerNameToShort with 3 in the text.
            int min = 3;
            int max = doc.Layer.NameColumn.MaxLength;
            if (value.Length > max)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.LayerNameToLong;
                result.text = String.Format(Strings.Find(result.code), max);
                return result;
            }
            if (value.Length < min)
            {
                result.level = ErrorLevel.Warning;
                result.code = ValidatinResultCode.LayerNameToShort;
                result.text = String.Format(Strings.Find(result.code), min);
                return result;
            }

            return result;
        }

        public ValidationResult IsValidDescription(object desc)
        {
            return new ValidationResult(ValidatinResultCode.Unknown,
                                String.Empty,
                                ErrorLevel.NoError); 
        }

        //
        // Helper functions for special cases
        //
        public ValidationResult IsUniqueKey(LayerRow row, string layerKey)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            LayerRow targetRow = doc.Layer.FindByLayerKey(layerKey);

            if (targetRow == null) return result;

            // A null row or a detached one counts as new, so any existing match is a duplicate. An
            // attached row being edited passes only when the match is the row itself.
            bool isNewRow = (row == null) ||
                            (row != null && row.RowState == DataRowState.Detached);

            if (isNewRow || (!isNewRow && targetRow != row))
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.LayerKeyNotUnique;
                result.text = Strings.Find(result.code);
            }

            return result;
        }
        #endregion
        #endregion

    }
}
