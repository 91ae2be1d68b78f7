/*
 * Validates one figure row of the plant document field by field and reports the first problem as a
 * ValidationResult carrying an error level, a result code and a message text looked up through
 * Strings.Find. ValidateRow runs the per-field checks in a fixed order and stops at the first
 * result that reports IsInvalid. The checks look up the component and layer tables to confirm
 * references and read column MaxLength values for length limits. Once every field has passed, a
 * row that is not yet attached to a table is also checked for a unique figure key.
 */
using System;
using Melleren.Common;
using Melleren.Common.Data;
using System.Data;
using System.Text.RegularExpressions;

namespace Melleren.Facade
{
    /// <summary>
    /// The doc field and CheckLimits used below are inherited from ValidatorBase; every check reads
    /// table metadata and lookups through doc.
    /// </summary>
    public class FigureValidator : ValidatorBase
    {

        public FigureValidator(PlantDocument doc) : base(doc)
        {
        }

        /// <summary>
        /// One or more leading underscores are optional, then at least one letter, then letters,
        /// digits or underscores; "_A1" and "Flow_2" match, while "1A" and "__" do not.
        /// </summary>
        public const string FigureKeyPattern = "^_*[a-zA-Z]+[a-zA-Z_0-9]{0,50}$";

        public ValidationResult ValidateRow(PlantDocumentData.FigureRow row)
        {
            // Each check starts from a NoError result with code Unknown and overwrites level, code
            // and text only when it finds a problem.
            ValidationResult validationResult
                = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);


            // The order fixes which message the user sees when several fields are wrong; the key
            // is checked first, source code last.
            if ((validationResult = IsValidFigureKey(row[doc.Figure.FigureKeyColumn])).IsInvalid)
            {
                return validationResult;
            }
            if ((validationResult = IsValidComponentId(row[doc.Figure.ComponentIdColumn])).IsInvalid)
            {
                return validationResult;
            }
            if ((validationResult = IsValidLayerKey(row[doc.Figure.LayerKeyColumn])).IsInvalid)
            {
                return validationResult;
            }
            if ((validationResult = IsValidIsCurrent(row[doc.Figure.IsCurrentColumn])).IsInvalid)
            {
                return validationResult;
            }
            if ((validationResult = IsValidName(row[doc.Figure.NameColumn])).IsInvalid)
            {
                return validationResult;
            }
            if ((validationResult = IsValidDescription(row[doc.Figure.DescriptionColumn])).IsInvalid)
            {
                return validationResult;
            }
            if ((validationResult = IsValidSourceCode(row[doc.Figure.SourceCodeColumn])).IsInvalid)
            {
                return validationResult;
            }

            // A detached row is not yet in the Figure table, so any row that FindByFigureKey
            // returns for its key belongs to another figure.
            if (row.RowState == DataRowState.Detached)
            {
                // This runs only after IsValidFigureKey has passed, so the typed FigureKey
                // property reads a string value.
                if ((validationResult = IsUniqueKey(row, row.FigureKey)).IsInvalid)
                {
                    return validationResult;
                }
            }

            // The returned result is that of the source code check rather than the NoError
            // default, so the level that check reported for the field reaches the caller.
            validationResult = IsValidSourceCode(row[doc.Figure.SourceCodeColumn]);

            if (validationResult.IsValid)
            {
                return validationResult;
            }
            else
            {
                return validationResult;
            }
        }

        public ValidationResult IsValidComponentId(object componentId)
        {
            ValidationResult vResult = new ValidationResult(ValidatinResultCode.Unknown, string.Empty,ErrorLevel.NoError);
            // The value must be a boxed int that names an existing component; DBNull, null or any
            // other type fails.
            if (componentId is int && doc.Component.FindByComponentId((int)componentId) != null)
            {
                return vResult;
            }

            vResult.level = ErrorLevel.Error;
            vResult.code = ValidatinResultCode.FigureInvComponentId;
            vResult.text = Strings.Find(vResult.code);

            return vResult;
        }

        public ValidationResult IsValidFigureKey(object figureKey)
        {
            ValidationResult vResult = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);
            // DBNull and null both fail here, so a missing key is reported as null rather than as
            // a length problem.
            if (!(figureKey is string))
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureKeyNull;
                vResult.text = Strings.Find(vResult.code);

                return vResult;
            }

            // The regex is built on each call from the public pattern constant.
            Regex figureKeyRegex = new Regex(FigureKeyPattern);

            string theFigureKey = (string)figureKey;

            int minLength = 1;
            int maxLength = doc.Figure.FigureKeyColumn.MaxLength;

            // Bounds are 1 and the column's MaxLength; both numbers are formatted into the message
            // text.
            if (!CheckLimits(theFigureKey, minLength, maxLength))
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureKeyInvLength;
                vResult.text = string.Format(Strings.Find(vResult.code), minLength, maxLength);

                return vResult;
            }

            if (!figureKeyRegex.IsMatch(theFigureKey))
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureKeyInvPattern;
                vResult.text = Strings.Find(vResult.code);

                return vResult;
            }

            return vResult;
        }

        public ValidationResult IsValidLayerKey(object layerKey)
        {
            ValidationResult vResult = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            // The layer is optional, so DBNull passes without a lookup.
            if (layerKey is DBNull)
            {
                return vResult;
            }

            // Any non-string value and any key not found in the Layer table give the same
            // invalid-layer code.
            if (!(layerKey is string) || doc.Layer.FindByLayerKey((string)layerKey) == null)
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureInvLayer;
                vResult.text = Strings.Find(vResult.code);
                
                return vResult;
            }

            return vResult;
        }

        public ValidationResult IsValidIsCurrent(object isCurrent)
        {
            ValidationResult vResult = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            // The flag must be a boxed bool; DBNull counts as missing.
            if ( !(isCurrent is bool))
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureIsCurrentNull;
                vResult.text = Strings.Find(vResult.code);

                return vResult;
            }
            return vResult;
        }

        public ValidationResult IsValidName(object name)
        {
            ValidationResult vResult = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            if ( !(name is string))
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureNameNull;
                vResult.text = Strings.Find(vResult.code);

                return vResult;
            }

            string theName = (string) name;

            int minLength = 3;
            int maxLength = doc.Figure.NameColumn.MaxLength;

            // The upper limit is checked first and is an error, while a short name is only a
            // warning.
            if (theName.Length > maxLength )
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureNameToLong;
                vResult.text = string.Format(Strings.Find(vResult.code), maxLength);
                return vResult;

            }
            // With a minimum of 3, the name "AB" yields FigureNameToShort at warning level, with 3
            // formatted into the text.
            if (theName.Length < minLength)
            {
                vResult.level = ErrorLevel.Warning;
                vResult.code = ValidatinResultCode.FigureNameToShort;
                vResult.text = string.Format(Strings.Find(vResult.code), minLength);
                return vResult;
            }
            return vResult;
        }

        public ValidationResult IsValidDescription(object desc)
        {
            ValidationResult vResult = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            // A non-string value, including DBNull, is treated as an empty description, which
            // always passes.
            string theDesc = ( desc is string) ? (string)desc : string.Empty;

            int maxLength = doc.Figure.DescriptionColumn.MaxLength;

            if (theDesc.Length > maxLength)
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureDescToLong;
                vResult.text = string.Format(Strings.Find(vResult.code), maxLength);

                return vResult;
            }

            return vResult;
        }

        public ValidationResult IsValidSourceCode(object sourceCode)
        {
            ValidationResult vResult = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            // Surrounding whitespace is trimmed before both checks, so "  X  " counts as length 1
            // and a blank value counts as empty.
            string theSourceCode = (sourceCode is string) ? ((string)sourceCode).Trim() : string.Empty;

            int maxLength = doc.Figure.SourceCodeColumn.MaxLength;

            if (theSourceCode.Length > maxLength)
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureSourceCodeToLong;
                vResult.text = string.Format(Strings.Find(vResult.code), maxLength);

                return vResult;
            }

            // An empty source code is reported at warning level, not error level.
            if (theSourceCode == string.Empty)
            {
                vResult.level = ErrorLevel.Warning;
                vResult.code = ValidatinResultCode.FigureSourceCodeEmpty;
                vResult.text = Strings.Find(vResult.code);
                return vResult;
            }
            return vResult;
        }

        public ValidationResult IsUniqueKey(PlantDocumentData.FigureRow row, string figureKey)
        {
            ValidationResult vResult = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            // Without a row carrying this key the key is free, whatever state the given row is in.
            PlantDocumentData.FigureRow existRow = doc.Figure.FindByFigureKey(figureKey);
            if (existRow == null)
            {
                return vResult;
            }

            // A null row is treated like a detached one, so the method can check a key before any
            // row exists.
            bool newRow = row == null || ( row != null && row.RowState == DataRowState.Detached );

            // A new row clashes with any existing holder of the key, while an attached row clashes
            // only with a different row that has the same key, so a row never conflicts with
            // itself.
            if (newRow || (!newRow && existRow != row) )
            {
                vResult.level = ErrorLevel.Error;
                vResult.code = ValidatinResultCode.FigureKeyNotUnique;
                vResult.text = Strings.Find(vResult.code);
            }

            return vResult;
        }

    }
}
