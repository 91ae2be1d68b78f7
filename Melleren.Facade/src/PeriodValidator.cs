/*
 * Checks the first and last day of a Period table row and the span between them, returning a
 * ValidationResult with a level, code and message text. ValidateRow tests each day field for being
 * a DateTime within range and stops at the first invalid one. It then returns the span check's
 * result whether it passed or not, so a reversed period comes back as an Error and one over
 * MaxRecommenedDaysInPeriod as a Warning. The overloads with an out DateTime first parse raw input
 * through IsValidDateInput and only then apply the range check.
 */
using System;
using static Melleren.Common.PlantDocumentData;

namespace Melleren.Facade
{
    /// <summary>
    /// A validator that handles validation of rows in the Table Period of the
    /// PlantDocument.
    /// </summary>
    public class PeriodValidator : ValidatorBase
    {
        /// <summary>
        /// This is the span, in whole days, above which IsValidPeriod warns; such a span is still
        /// accepted.
        /// </summary>
        public const int MaxRecommenedDaysInPeriod = 365;

        #region Constructor

        public PeriodValidator(PlantDocument doc) : base(doc) { }

        #endregion

        #region Validation

        #region Row and field validation methods

        public ValidationResult ValidateRow(PeriodRow row)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                String.Empty,
                ErrorLevel.NoError);

            if ((result = IsValidFirstDay(row[doc.Period.FirstDayColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidLastDay(row[doc.Period.LastDayColumn])).IsInvalid)
            {
                return result;
            }
            if ((result = IsValidPeriod(row.FirstDay, row.LastDay)).IsInvalid)
            {
                // Dieses Ergebniss ist schwerwiegend, aber noch nicht fatal 
                // Daher erst in einem weiteren Schritt abfragen
            }

            return result;
        }

        public ValidationResult IsValidFirstDay(object day)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            // Anything that is not a DateTime, such as null or DBNull, falls through to the Error
            // below. A DateTime counts as valid when CheckLimits accepts it against the midnight
            // of the smallest and the largest representable dates.
            if (day is DateTime)
            {
                DateTime dt = (DateTime)day;
                DateTime min = DateTime.MinValue.Date;
                DateTime max = DateTime.MaxValue.Date;
                if (CheckLimits(dt, min, max)) return result;
            }

            result.level = ErrorLevel.Error;
            result.code = ValidatinResultCode.PeriodInvFirstDay;
            // The message shows both bounds as short dates in the current culture.
            result.text = String.Format(Strings.Find(result.code),
                                        DateTime.MinValue.Date.ToShortDateString(),
                                        DateTime.MaxValue.Date.ToShortDateString());

            return result;
        }

        public ValidationResult IsValidLastDay(object day)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);


            if (day is DateTime)
            {
                DateTime dt = (DateTime)day;
                DateTime min = DateTime.MinValue.Date;
                DateTime max = DateTime.MaxValue.Date;
                if (CheckLimits(dt, min, max))
                {
                    return result;
                }
            }

            result.level = ErrorLevel.Error;
            result.code = ValidatinResultCode.PeriodInvLastDay;
            result.text = String.Format(Strings.Find(result.code),
                                        DateTime.MinValue.Date.ToShortDateString(),
                                        DateTime.MaxValue.Date.ToShortDateString());

            return result;
        }

        public ValidationResult IsValidFirstDay(object s, out DateTime dt)
        {
            ValidationResult tmp = IsValidDateInput(s, out dt);
            // The parsed value is boxed and passed to the object overload above. A parse failure
            // keeps its own result, and dt is whatever IsValidDateInput assigned.
            if (tmp.IsValid) tmp = IsValidFirstDay(dt);
            return tmp;
        }

        public ValidationResult IsValidLastDay(object s, out DateTime dt)
        {
            ValidationResult tmp = IsValidDateInput(s, out dt);
            if (tmp.IsValid) tmp = IsValidLastDay(dt);
            return tmp;
        }

        // Test für eine gültige Periode, liefert gegebenenfalls
        // eine warning im Result
        public ValidationResult IsValidPeriod(DateTime firstDay, DateTime lastDay)
        {
            ValidationResult result =
                new ValidationResult(ValidatinResultCode.Unknown,
                                     String.Empty,
                                     ErrorLevel.NoError);

            // TimeSpan.Days counts whole days truncated toward zero, so a last day a few hours
            // before the first gives 0 and passes. The two checks cannot both fire, because a
            // negative count is never above 365; for example, a 400-day span yields
            // PeriodLongDuration with 400 in the text.
            TimeSpan period = lastDay.Subtract(firstDay);
            if (period.Days < 0)
            {
                result.level = ErrorLevel.Error;
                result.code = ValidatinResultCode.PeriodInvDuration;
                result.text = Strings.Find(result.code);
            }
            if (period.Days > MaxRecommenedDaysInPeriod)
            {
                result.level = ErrorLevel.Warning;
                result.code = ValidatinResultCode.PeriodLongDuration;
                result.text = String.Format(Strings.Find(result.code), period.Days);
            }
            return result;
        }
        #endregion
        #endregion

    }
}
