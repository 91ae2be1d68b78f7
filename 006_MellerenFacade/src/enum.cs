namespace Melleren.Facade
{
  public enum MessageLevel
  {
    Info,
    Warning,
    Error
  }
  /// <summary>
  /// PartialSuccess sits between Success and Failure for operations that complete only in part.
  /// </summary>
  public enum ResultCode
  {
    Success,
    PartialSuccess,
    Failure
  }

  public enum LicenseRenewResult
  {
    OK,
    NoValidLicenseFile,
    CantLoadFromLicenseService,
    Error,
    InvalidLicenseKey,
    LizenseServiceTimout
  }

  public enum LicenseKeyMode
  {
    Default,
    HWID,
    Dongle,
    Demo,
    Service
  }

  public enum ReportTemplateSource
  {
    None,
    File,
    Database
  }
}
