/*
 * Base for validators, holding a required plant document, with static helpers that parse date
 * input into a ValidationResult and check inclusive ranges.
 */
using System;

namespace Melleren.Facade
{
	public class ValidatorBase
	{
		protected PlantDocument doc;

		public ValidatorBase(PlantDocument doc)
		{
			if (doc == null)
			{
				throw new ArgumentNullException("doc");
			}
			this.doc = doc;
		}

		public PlantDocument Document
		{
			get { return doc; }
		}

		/// <summary>
		/// On success the result keeps code Unknown and NoError; on failure it gets Error,
		/// InvDateExpression and the message from Strings.Find formatted with the input text. Null
		/// input is parsed as an empty string and fails.
		/// </summary>
		public static ValidationResult IsValidDateInput(object input, out DateTime dt)
		{
			ValidationResult res = new ValidationResult(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError);
			string txt = (input == null) ? string.Empty : input.ToString();
			if (!DateTime.TryParse(txt.ToString(), out dt))
			{
				res.level = ErrorLevel.Error;
				res.code = ValidatinResultCode.InvDateExpression;
				res.text = string.Format(Strings.Find(res.code), txt);
				return res;
			}
			return res;
		}

		/// <summary>
		/// Bounds are inclusive, e.g. "abc" with 1 and 3 is within limits; a null string throws.
		/// </summary>
		public static bool CheckLimits(string s, int min, int max)
		{
			return (s.Length >= min) && (s.Length <= max);
		}

		public static bool CheckLimits(double d, double min, double max)
		{
			return (d >= min) && (d <= max);
		}

		public static bool CheckLimits(float f, float min, float max)
		{
			return (f >= min) && (f <= max);
		}

		public static bool CheckLimits(int i, int min, int max)
		{
			return (i >= min) && (i <= max);
		}

		public static bool CheckLimits(DateTime dt, DateTime min, DateTime max)
		{
			return (dt >= min) && (dt <= max);
		}
	}
}
