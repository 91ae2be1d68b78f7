/*
 * Carries a result code, a message and an ErrorLevel from validation; ValidationException turns a
 * result into an exception with its text. The fields are internal so code in the same assembly can
 * change them after construction, as IsValidDateInput does.
 */
using System;

namespace Melleren.Facade
{
	public class ValidationException : Exception
	{
		public ValidationException(ValidationResult result) : base(result.Text)
		{
		}
	}

	public class ValidationResult
	{
		internal ValidatinResultCode code;
		internal string text;
		internal ErrorLevel level;

		public ValidationResult(ValidatinResultCode code, string text, ErrorLevel level)
		{
			this.code = code;
			this.text = text;
			this.level = level;
		}

		public ValidationResult(ValidatinResultCode code) : this(code, string.Empty, ErrorLevel.NoError)
		{
		}

		public ValidationResult() : this(ValidatinResultCode.Unknown, string.Empty, ErrorLevel.NoError)
		{
		}

		public ErrorLevel Level
		{
			get { return level; }
		}

		public ValidatinResultCode Code
		{
			get { return code; }
		}

		public string Text
		{
			get { return text; }
		}

		public bool IsValid
		{
			// Relies on ErrorLevel ordering: every level below Error, such as a warning, counts as
			// valid.
			get { return this.Level < ErrorLevel.Error; }
		}

		public bool IsInvalid
		{
			get { return !IsValid; }
		}
	}

}
