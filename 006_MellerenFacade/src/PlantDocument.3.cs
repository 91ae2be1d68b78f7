namespace Melleren.Facade
{
  /// <summary>
  /// Each member carries an explicit value, so codes stay stable if they are stored or compared as
  /// integers; new codes go at the end.
  /// </summary>
  public enum ValidatinResultCode
  {
    /// <summary>
    /// Unknown is -1 so that zero remains a real code, InvDateExpression.
    /// </summary>
    Unknown = -1,
    InvDateExpression=0,
    RecValueIsMandatory=1,
    RecValueNotDouble=2,
    RecValueOrgNotText=3,
    RecValueParamNotFound=4,
    RecValueNotInRange=5,
    RecValueOrgNotInRange=6,
    FigureInvComponentId=7,
    FigureKeyNull=8,
    FigureKeyInvLength=9,
    FigureKeyInvPattern=10,
    FigureKeyNotUnique=11,
    FigureSourceCodeToLong=12,
    FigureSourceCodeEmpty=13,
    FigureNameNull=14,
    FigureNameToLong=15,
    FigureNameToShort=16,
    FigureDescToLong=17,
    FigureInvPeriod=18,
    FigureInvLayer=19,
    FigureIsCurrentNull=20,
    FigureInvCalcValue=21,
    PeriodInvFirstDay=22,
    PeriodInvLastDay=23,
    PeriodInvDuration=24,
    PeriodLongDuration=25,
    LayerKeyNull=26,
    LayerKeyInvLength=27,
    LayerKeyInvPattern=28,
    LayerKeyNotUnique=29,
    LayerNameNull=30,
    LayerNameToLong=31,
    LayerNameToShort=32,
    /// <summary>
    /// Codes 33 to 36 cover sludge report values.
    /// </summary>
    SludgeRepInvTS=33,
    SludgeRepInvOTS=34,
    SludgeRepInvNges=35,
    SludgeRepInvPges=36,
    UiParamGroupKeyNull=37,
    UiParamGroupKeyInvLength=38,
    UiParamGroupInvPattern=39,
    UiParamNameNull=40,
    UiParamGroupNameToLong=41,
    UiParamGroupNameToShort=42,
    UiParamGroupKeyNotUnique=43,
    UiParamPositionNull=44,
    UiParamPositionInv=45,
    ParamKeyNull=46,
    ParamKeyInvLength=47,
    ParamKeyInvPattern=48,
    ParamKeyNotUnique=49,
    ParamInvParamGroup=50,
    ParamPositionNull=51,
    ParamPositionInv=52,
    ParamNameNull=53,
    ParamNameToLong=54,
    ParamNameToShort=55,
    ParamDefValueToLong=56,
    ParamParamTypeInv=57,
    ParamParamUnitToLong=58,
    ParamSelectionListToLong=59,
    ParamMinValueToLong=60,
    ParamMaxValueToLong=61,
    ParamMinValueNotNum=62,
    ParamMaxValueNotNum=63,
    ParamExpressionToLong=64,
    ParamFormatStringToLong=65,
    ParamColCaptionToLong=66,
    ParamAggregatesToLong=67,
    ParamAggrNotSupported=68,
    ParamDescToLong=69,
    ParamFormatStringInv=70,
    ParamKeyAliasToLong = 71,
    ReportKeyNull = 72,
    ReportKeyInvLength=73,
    ReportKeyInvPattern=74,
    ReportKeyNotUnique=75,
    ReportNameNull=76,
    ReportNameToLong=77,
    ReportNameToShort=78,
    ReportDescToLong=79 
  }

  /// <summary>
  /// Records how a recorded value entered the log; zero means the origin is not known.
  /// </summary>
  public enum RecValueSource
  {
    Unknown=0,
    Imported=1,
    Manual=2    
  }
}
