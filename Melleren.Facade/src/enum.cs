namespace Melleren.Facade
{
  /// <summary>
  /// Level of a message, lowest first. Information is the import plug-ins' name for Info;
  /// CriticalWarning is a warning that must be looked at before going on.
  /// </summary>
  public enum MessageLevel
  {
    Info = 0,
    Information = Info,
    Warning = 1,
    Error = 2,
    CriticalWarning = 3
  }
  /// <summary>
  /// PartialSuccess sits between Success and Failure for operations that complete only in part.
  /// </summary>
  /// <remarks>
  /// The parts name the same outcomes under several names; they stand as aliases of one value.
  /// The values rise with the severity, since callers raise a result only upwards
  /// (<c>if (code &lt; ResultCode.Warning) code = ResultCode.Warning</c>): Success (OK, Ok,
  /// Succeeded, SucceededDataClean) &lt; PartialSuccess (Info: done with a notice, e.g. the demo
  /// licence in place of the licence) &lt; Warning (Warnings, OK_with_warnings, OkWithErrors: the Excel export done with notices) &lt; Error (some items
  /// failed: ErrorOccured, ErrorsOccured) &lt; Failure (the whole operation failed:
  /// Failed) &lt; Critical. Unknown marks a result not yet set. Inside one value the order of the
  /// names matters: Enum.ToString picks a name by a binary search over the names sorted by value,
  /// and this order makes it give Success, PartialSuccess, Warning, Error and Failure.
  /// </remarks>
  public enum ResultCode
  {
    Unknown = -1,
    OK = Success,
    Ok = Success,
    Succeeded = Success,
    Success = 0,
    SucceededDataClean = Success,
    PartialSuccess = 1,
    Info = PartialSuccess,
    Warnings = Warning,
    Warning = 2,
    OK_with_warnings = Warning,
    OkWithErrors = Warning,
    ErrorOccured = Error,
    ErrorsOccured = Error,
    Error = 3,
    Failure = 4,
    Failed = Failure,
    Critical = 5
  }

  /// <summary>
  /// Level of a validation result, lowest first: a result is valid while its level is below Error
  /// (<see cref="ValidationResult.IsValid"/>). The other names used for the same levels stand as
  /// aliases: no error (None, OK, Ok, Success), a doubtful value that may still be saved
  /// (DataError) and a value that breaks a rule (ConstraintViolated). The order of the names inside
  /// one value makes ToString give NoError, Warning and Error (see ResultCode).
  /// </summary>
  public enum ErrorLevel
  {
    None = NoError,
    OK = NoError,
    Ok = NoError,
    Success = NoError,
    NoError = 0,
    DataError = Warning,
    Warning = 1,
    Error = 2,
    ConstraintViolated = Error
  }

  /// <summary>
  /// Kind of a figure (FigureRow.FigureType, stored as a number): a measured figure (Standard, the
  /// stored default 0), a figure not applicable to the diagram (Basic: an intermediate value whose
  /// link the diagram hides) and a calculated figure (marked in the diagram). The names are those
  /// of the figure grid's texts "FigureType_" + name; the order of the names inside one value makes
  /// ToString give Measured and NotApplicable (see ResultCode).
  /// </summary>
  public enum FigureType : byte
  {
    Measured = 0,
    Standard = Measured,
    NotApplicable = 1,
    Basic = NotApplicable,
    Calculated = 2
  }

  /// <summary>
  /// Where a flow link takes its colour from (property FlowColorSource, stored as a number): the
  /// colour of the selected layer, or its own FlowColor property.
  /// </summary>
  public enum FlowColorSource
  {
    Layer = 0,
    FlowColor = 1
  }

  /// <remarks>
  /// Success, InvalidLicenseFormat and ServiceTimeout are the program's names for OK,
  /// InvalidLicenseKey and LizenseServiceTimout; the order of the names inside one value makes
  /// ToString give OK, InvalidLicenseKey and LizenseServiceTimout (see ResultCode).
  /// </remarks>
  public enum LicenseRenewResult
  {
    Success = OK,
    OK = 0,
    NoValidLicenseFile = 1,
    CantLoadFromLicenseService = 2,
    Error = 3,
    InvalidLicenseFormat = InvalidLicenseKey,
    InvalidLicenseKey = 4,
    LizenseServiceTimout = 5,
    ServiceTimeout = LizenseServiceTimout
  }

  /// <remarks>
  /// The program names the licence kinds by the licence it installs: License is the serial number
  /// licence (SN, melleRen.license / melleRen-SN-*), BasicLicence the expert licence bound to the
  /// machine (HWID, melleRenExpert.license / melleRen-HWID-*), RemoteKey the licence fetched from the
  /// licence service (Service). Edu is a mode of its own, which LicenseManager knows no licence file
  /// for (as Default). The existing values stay; new ones follow.
  /// </remarks>
  public enum LicenseKeyMode
  {
    Default = 0,
    HWID = 1,
    Dongle = 2,
    Demo = 3,
    Service = 4,
    SN = 5,
    Edu = 6,
    License = SN,
    BasicLicence = HWID,
    RemoteKey = Service
  }

  public enum ReportTemplateSource
  {
    None,
    File,
    Database
  }
}
