/*
 * Validates report rows of the plant document before they are stored. The key must be a string of
 * bounded length that matches ReportKeyPattern, and the name must be a string from 3 characters up
 * to the column's limit. The description is optional but may not exceed its column. ValidateRow
 * runs these rule checks in a fixed order and returns the first result that reports itself
 * invalid. Only for a row not yet in the table does it then check that no other report uses the
 * key.
 */
using System;
using System.Text.RegularExpressions;

using Melleren.Common;

namespace Melleren.Facade
{
    public class ReportValidator : ValidatorBase
    {
        public ReportValidator(PlantDocument doc)
            : base(doc)
        {
        }

        #region Validate complete
        /// <summary>
        /// The order decides which message the user sees when several fields are wrong: key, then
        /// name, then description, uniqueness last. Cells are read through the column indexer, so
        /// an empty cell arrives as DBNull and the type checks report it.
        /// </summary>
        public ValidationResult ValidateRow(PlantDocumentData.ReportRow row)
        {
            ValidationResult valRes = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            if ((valRes = IsValidReportKey(row[doc.Report.ReportKeyColumn])).IsInvalid) return valRes;
            if ((valRes = IsValidName(row[doc.Report.NameColumn])).IsInvalid) return valRes;
            if ((valRes = IsValidDescription(row[doc.Report.DescriptionColumn])).IsInvalid) return valRes;
            // A Detached row is not in the Report table yet, so FindByReportKey cannot return it
            // and any hit is a duplicate. Rows already in the table are not checked for uniqueness
            // here.
            if (row.RowState == System.Data.DataRowState.Detached)
            {
                if ((valRes = IsUniqueKey(row, row.ReportKey)).IsInvalid) return valRes;
            }
            return valRes;
        }
        #endregion
        #region Validate rules

        public ValidationResult IsValidReportKey(object reportKey)
        {
            ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            // null and DBNull both fail this test and are reported as a missing key.
            if (!(reportKey is string))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.ReportKeyNull;
                res.text = Strings.Find(res.code);
                return res;
            }

            string key = (string)reportKey;
            Regex reportKeyPattern = new Regex(ReportKeyPattern);
            int minLength = 1;
            int maxLength = doc.Report.ReportKeyColumn.MaxLength;

            // The lower bound of 1 rejects an empty key. The upper bound comes from the column,
            // because the pattern alone allows an unlimited run of letters.
            if (!CheckLimits(key, minLength, maxLength))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.ReportKeyInvLength;
                res.text = string.Format(Strings.Find(res.code), minLength, maxLength);
                return res;
            }
            // Example: "_Abc-1" matches, while "1abc" and "__" do not, since a letter must come
            // before any digit or hyphen.
            if (!reportKeyPattern.IsMatch(key))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.ReportKeyInvPattern;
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
                res.code = ValidatinResultCode.ReportNameNull;
                res.text = Strings.Find(res.code);
                return res;
            }

            string n = (string)name;
            int minLength = 3;
            int maxLength = doc.Report.NameColumn.MaxLength;

            // Length is compared directly instead of through CheckLimits, so too long and too
            // short get separate codes; too long is reported first.
            if (n.Length > maxLength)
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.ReportNameToLong;
                res.text = string.Format(Strings.Find(res.code), maxLength);
                return res;
            }

            if (n.Length < minLength)
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.ReportNameToShort;
                res.text = string.Format(Strings.Find(res.code), minLength);
                return res;
            }
            return res;
        }

        public ValidationResult IsValidDescription(object desc)
        {
            ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            // The description is optional: null or DBNull passes.
            if (desc == Convert.DBNull || desc == null) return res;

            // A value of any other type is measured as an empty string and therefore passes.
            string d= (desc is string) ? (string) desc : string.Empty;
            int maxLength = doc.Report.DescriptionColumn.MaxLength;

            if (d.Length > maxLength)
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.ReportDescToLong;
                res.text = string.Format(Strings.Find(res.code), maxLength);
                return res;
            }
            return res;
        }
        #endregion

        #region Validate relations
        /// <summary>
        /// With a null or Detached row, any existing row holding the key is a clash. For a row
        /// already in the table, the key clashes only when it is found on a different row, so a row
        /// may keep its own key.
        /// </summary>
        public ValidationResult IsUniqueKey(PlantDocumentData.ReportRow row, string reportKey)
        {
            ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);

            PlantDocumentData.ReportRow existRow = doc.Report.FindByReportKey(reportKey);

            if (existRow == null) return res;

            bool newRow = (row == null || ((row != null) && (row.RowState == System.Data.DataRowState.Detached)));

            if (newRow || (!newRow && existRow != row))
            {
                res.level = ErrorLevel.Error;
                res.code = ValidatinResultCode.ReportKeyNotUnique;
                res.text = Strings.Find(res.code);                
            }

            return res;
        }

        #endregion

        /// <summary>
        /// Optional leading underscores, at least one letter, then up to 50 letters, digits,
        /// underscores or hyphens.
        /// </summary>
        public const string ReportKeyPattern = @"^_*[a-zA-Z]+[a-zA-Z_\-0-9]{0,50}$";
    }
}
