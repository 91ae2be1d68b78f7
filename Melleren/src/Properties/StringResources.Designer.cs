#pragma warning disable 1591

namespace Melleren.Properties {
    using System;

    /// <summary>
    ///  Language dependend strings
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StringResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melleren.StringResources", typeof(StringResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page for module &apos;{0}&apos; created.
        /// </summary>
        internal static string AddingPageForModule {
            get {
                return ResourceManager.GetString("AddingPageForModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All files.
        /// </summary>
        internal static string AllFiles {
            get {
                return ResourceManager.GetString("AllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy recommended values.
        /// </summary>
        internal static string ApplyRecValues {
            get {
                return ResourceManager.GetString("ApplyRecValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Building report...
        /// </summary>
        internal static string BuildingReport {
            get {
                return ResourceManager.GetString("BuildingReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation schema files (*.csf)|*.csf.
        /// </summary>
        internal static string CalcSchemaFiles {
            get {
                return ResourceManager.GetString("CalcSchemaFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not calculate object &apos;{0}&apos;. Object is grayed out.
        /// </summary>
        internal static string CalculationFailed {
            get {
                return ResourceManager.GetString("CalculationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart.
        /// </summary>
        internal static string Chart {
            get {
                return ResourceManager.GetString("Chart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart XML files (*.mcx)|*.mcx.
        /// </summary>
        internal static string ChartObjectFiles {
            get {
                return ResourceManager.GetString("ChartObjectFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking values....
        /// </summary>
        internal static string CheckingValues {
            get {
                return ResourceManager.GetString("CheckingValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clearing recommended value....
        /// </summary>
        internal static string ClearingNumValues {
            get {
                return ResourceManager.GetString("ClearingNumValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string CloseButtonText {
            get {
                return ResourceManager.GetString("CloseButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Container tank.
        /// </summary>
        internal static string CommonTank {
            get {
                return ResourceManager.GetString("CommonTank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version {0} of {1}.
        /// </summary>
        internal static string CopyrightInfo {
            get {
                return ResourceManager.GetString("CopyrightInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database files (*.ldf;*.mdf)|*.ldf;*.mdf.
        /// </summary>
        internal static string DatabaseFiles {
            get {
                return ResourceManager.GetString("DatabaseFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This database is using {0} MB on the hard disk..
        /// </summary>
        internal static string DbSpaceUsed {
            get {
                return ResourceManager.GetString("DbSpaceUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Figure.
        /// </summary>
        internal static string DefaultFigurePrefix {
            get {
                return ResourceManager.GetString("DefaultFigurePrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string DefFigureName {
            get {
                return ResourceManager.GetString("DefFigureName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Denitrification reactor.
        /// </summary>
        internal static string DenitriTank {
            get {
                return ResourceManager.GetString("DenitriTank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagram files.
        /// </summary>
        internal static string DiagramFiles {
            get {
                return ResourceManager.GetString("DiagramFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant balance.
        /// </summary>
        internal static string DiagramType_PlantBalance {
            get {
                return ResourceManager.GetString("DiagramType_PlantBalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant energy diagram.
        /// </summary>
        internal static string DiagramType_PlantEnergy {
            get {
                return ResourceManager.GetString("DiagramType_PlantEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant schema.
        /// </summary>
        internal static string DiagramType_PlantShema {
            get {
                return ResourceManager.GetString("DiagramType_PlantShema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while creating Object &apos;{0}&apos;.
        /// </summary>
        internal static string ErrorCreatingRepObject {
            get {
                return ResourceManager.GetString("ErrorCreatingRepObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error code &apos;{0}&apos;. Error message: &apos;{1}&apos;.
        /// </summary>
        internal static string ErrorExecutingCommand {
            get {
                return ResourceManager.GetString("ErrorExecutingCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No report class assigned..
        /// </summary>
        internal static string ErrorNoReportClass {
            get {
                return ResourceManager.GetString("ErrorNoReportClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error building Report.  Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string ExBuildingReport {
            get {
                return ResourceManager.GetString("ExBuildingReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while executing window command (Sub: StringResources.ExecuteCommand).
        /// </summary>
        internal static string ExCommonTitle {
            get {
                return ResourceManager.GetString("ExCommonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting Diagramm.  Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string ExDelPlantDoc {
            get {
                return ResourceManager.GetString("ExDelPlantDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error when deleting a recommended value..
        /// </summary>
        internal static string ExDelRecValues {
            get {
                return ResourceManager.GetString("ExDelRecValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while opening folder in explorer. Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string ExOpenFolderInExplorer {
            get {
                return ResourceManager.GetString("ExOpenFolderInExplorer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while loadding the plant template.  Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string ExPlantTemplateNotLoaded {
            get {
                return ResourceManager.GetString("ExPlantTemplateNotLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while exporting the calculation schema. Error message: {0}.
        /// </summary>
        internal static string ExportCalcSchemaFile {
            get {
                return ResourceManager.GetString("ExportCalcSchemaFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while saving the chart.  Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string ExportChartFile {
            get {
                return ResourceManager.GetString("ExportChartFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while exporting the diagram. Error message: {0}.
        /// </summary>
        internal static string ExportDiagramFile {
            get {
                return ResourceManager.GetString("ExportDiagramFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while reading the docmuments table. Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string ExQueryPlantDocs {
            get {
                return ResourceManager.GetString("ExQueryPlantDocs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Report Template.
        /// </summary>
        internal static string ExSelectReportFile {
            get {
                return ResourceManager.GetString("ExSelectReportFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while showing message box.  Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string ExShowMessageBox {
            get {
                return ResourceManager.GetString("ExShowMessageBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while showing report.  Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string ExShowReport {
            get {
                return ResourceManager.GetString("ExShowReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while importing calculation schema. Substitute parameter not valid!.
        /// </summary>
        internal static string ExSubstParam {
            get {
                return ResourceManager.GetString("ExSubstParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while saving recommended value. Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string ExUpdateRecValues {
            get {
                return ResourceManager.GetString("ExUpdateRecValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculated.
        /// </summary>
        internal static string FigureType_Calculated {
            get {
                return ResourceManager.GetString("FigureType_Calculated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key figure.
        /// </summary>
        internal static string FigureType_KeyFigure {
            get {
                return ResourceManager.GetString("FigureType_KeyFigure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measured.
        /// </summary>
        internal static string FigureType_Measured {
            get {
                return ResourceManager.GetString("FigureType_Measured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not applicable.
        /// </summary>
        internal static string FigureType_NotApplicable {
            get {
                return ResourceManager.GetString("FigureType_NotApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material key.
        /// </summary>
        internal static string FlowLabelText_Key {
            get {
                return ResourceManager.GetString("FlowLabelText_Key", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material key and name.
        /// </summary>
        internal static string FlowLabelText_KeyAndName {
            get {
                return ResourceManager.GetString("FlowLabelText_KeyAndName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Material name.
        /// </summary>
        internal static string FlowLabelText_Name {
            get {
                return ResourceManager.GetString("FlowLabelText_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No documents found that use the path &apos;{0}&apos;. Operation canceled..
        /// </summary>
        internal static string FolderDoesNotExists {
            get {
                return ResourceManager.GetString("FolderDoesNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generating recommended values...
        /// </summary>
        internal static string GeneratingNumValues {
            get {
                return ResourceManager.GetString("GeneratingNumValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We are sorry, a  problem in the application software has occurred. We suggest that you save active documents and terminate the application. If this message is displayed again after restart, please contact support. Thank you, Support Team!.
        /// </summary>
        internal static string GlobalExceptionMsg {
            get {
                return ResourceManager.GetString("GlobalExceptionMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Order,Name,Caption,Description,Work unit.
        /// </summary>
        internal static string GridBuiltInTexts {
            get {
                return ResourceManager.GetString("GridBuiltInTexts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not apply the value.
        /// </summary>
        internal static string GridCantApplyValue {
            get {
                return ResourceManager.GetString("GridCantApplyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help could not be displayed,.
        /// </summary>
        internal static string HelpNotFound {
            get {
                return ResourceManager.GetString("HelpNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string ImportButtonText {
            get {
                return ResourceManager.GetString("ImportButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import calculation schema.
        /// </summary>
        internal static string ImportCalcSchemaFile {
            get {
                return ResourceManager.GetString("ImportCalcSchemaFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Chart.
        /// </summary>
        internal static string ImportChartFile {
            get {
                return ResourceManager.GetString("ImportChartFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Report Package.
        /// </summary>
        internal static string ImportReportPackageFile {
            get {
                return ResourceManager.GetString("ImportReportPackageFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initializing User Interface.
        /// </summary>
        internal static string InitUserIterface {
            get {
                return ResourceManager.GetString("InitUserIterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light Database Files (*.ldf)|*.ldf.
        /// </summary>
        internal static string LightDatabaseFiles {
            get {
                return ResourceManager.GetString("LightDatabaseFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trial license.
        /// </summary>
        internal static string LKM_Default {
            get {
                return ResourceManager.GetString("LKM_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Demo license.
        /// </summary>
        internal static string LKM_Demo {
            get {
                return ResourceManager.GetString("LKM_Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dongle license.
        /// </summary>
        internal static string LKM_Dongle {
            get {
                return ResourceManager.GetString("LKM_Dongle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HwID-Lock.
        /// </summary>
        internal static string LKM_HWID {
            get {
                return ResourceManager.GetString("LKM_HWID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service license.
        /// </summary>
        internal static string LKM_Service {
            get {
                return ResourceManager.GetString("LKM_Service", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading defaults for diagram...
        /// </summary>
        internal static string LoadingDefaultPlantDoc {
            get {
                return ResourceManager.GetString("LoadingDefaultPlantDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading document...
        /// </summary>
        internal static string LoadingDocument {
            get {
                return ResourceManager.GetString("LoadingDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loadding Module Data....
        /// </summary>
        internal static string LoadingModuleData {
            get {
                return ResourceManager.GetString("LoadingModuleData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading user profile information...
        /// </summary>
        internal static string LoadingPerms {
            get {
                return ResourceManager.GetString("LoadingPerms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not read user profile information. Reason: {0}\nPlease inform your database administrator.
        ///
        ///Software will be closed now......
        /// </summary>
        internal static string LoadingPermsFailed {
            get {
                return ResourceManager.GetString("LoadingPermsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not read Diagram file. Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string LoadingPlantDocFailed {
            get {
                return ResourceManager.GetString("LoadingPlantDocFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Diagram...
        /// </summary>
        internal static string LoadingPlantShema {
            get {
                return ResourceManager.GetString("LoadingPlantShema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading symbol libraries...
        /// </summary>
        internal static string LoadingSymbolLibs {
            get {
                return ResourceManager.GetString("LoadingSymbolLibs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use integrated windows user.
        /// </summary>
        internal static string LogonWithWinUser {
            get {
                return ResourceManager.GetString("LogonWithWinUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to melleRen.
        /// </summary>
        internal static string MainFormTitle {
            get {
                return ResourceManager.GetString("MainFormTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string MessageType_Error {
            get {
                return ResourceManager.GetString("MessageType_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        internal static string MessageType_Info {
            get {
                return ResourceManager.GetString("MessageType_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message.
        /// </summary>
        internal static string MessageType_Message {
            get {
                return ResourceManager.GetString("MessageType_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string MessageType_Warning {
            get {
                return ResourceManager.GetString("MessageType_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer parameter key and aliases from clipboard. Depending on the key style, the next 4 columns must contain the aliases. (Parameter Key, Alias calculation schema, Alias scripting, Alias import/export).
        /// </summary>
        internal static string MsgActivateParamsFromClipboard {
            get {
                return ResourceManager.GetString("MsgActivateParamsFromClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Demo mode expire on {0} !.
        /// </summary>
        internal static string MsgAppExpired {
            get {
                return ResourceManager.GetString("MsgAppExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to calculate all Periods? Initial values will be lost!.
        /// </summary>
        internal static string MsgCalcAllPeriods {
            get {
                return ResourceManager.GetString("MsgCalcAllPeriods", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export of the calculation schema is complete..
        /// </summary>
        internal static string MsgCalcSchemaExportOK {
            get {
                return ResourceManager.GetString("MsgCalcSchemaExportOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to recalculate the selected period? Initial values will be lost!.
        /// </summary>
        internal static string MsgCalcSeletedPeriod {
            get {
                return ResourceManager.GetString("MsgCalcSeletedPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t create File &apos;{0}&apos;!.
        /// </summary>
        internal static string MsgCantCreateFile {
            get {
                return ResourceManager.GetString("MsgCantCreateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t create report file &apos;{0}&apos;..
        /// </summary>
        internal static string MsgCantCreateRepFile {
            get {
                return ResourceManager.GetString("MsgCantCreateRepFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Our Free to download trial version does not support this feature!.
        /// </summary>
        internal static string MsgCantOpenDbFileInDemoVersion {
            get {
                return ResourceManager.GetString("MsgCantOpenDbFileInDemoVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System charts can not be reolaced..
        /// </summary>
        internal static string MsgCantReplaceSysChart {
            get {
                return ResourceManager.GetString("MsgCantReplaceSysChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove unknown Links?.
        /// </summary>
        internal static string MsgChangeToAdvancedView {
            get {
                return ResourceManager.GetString("MsgChangeToAdvancedView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove unknown Shapes?.
        /// </summary>
        internal static string MsgChangeToSimpleView {
            get {
                return ResourceManager.GetString("MsgChangeToSimpleView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while converting the database. Error Message: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgCheckDbConnConvert {
            get {
                return ResourceManager.GetString("MsgCheckDbConnConvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error checking connection. Error Message: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgCheckDbConnError {
            get {
                return ResourceManager.GetString("MsgCheckDbConnError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The connection string &apos;{0}&apos; is invalid.\nThe correct version is &apos;{1}&apos;..
        /// </summary>
        internal static string MsgCheckDbConnInvVers {
            get {
                return ResourceManager.GetString("MsgCheckDbConnInvVers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database connection is OK and the database structure is up to date.
        /// </summary>
        internal static string MsgCheckDbConnOk {
            get {
                return ResourceManager.GetString("MsgCheckDbConnOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please close all open Documents before performing this operation. No objects were deleted..
        /// </summary>
        internal static string MsgCloseDocsToContinue {
            get {
                return ResourceManager.GetString("MsgCloseDocsToContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Command &apos;{0}&apos; is not implemented!.
        /// </summary>
        internal static string MsgCmdNotImplemented {
            get {
                return ResourceManager.GetString("MsgCmdNotImplemented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The calculation scheme will now be loaded.
        ///
        ///Warning: All previously entered Recommendations will be deleted. The operation can not be undone.
        ///
        ///Start importing calculation schema?.
        /// </summary>
        internal static string MsgConfirmCalcSchemaImport {
            get {
                return ResourceManager.GetString("MsgConfirmCalcSchemaImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue updating aliases?
        ///
        ///or
        ///Yes: Continue updating the aliases.
        ///No: remove the aliases, where the parameter key no is valid into the melleRen DB and continue updating.
        ///Cancel: Now active updates will be canceled..
        /// </summary>
        internal static string MsgContinueUpdateParamAliasOnError {
            get {
                return ResourceManager.GetString("MsgContinueUpdateParamAliasOnError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to delete this calculated object and all assigned figures?.
        /// </summary>
        internal static string MsgDeleteFigureWarning {
            get {
                return ResourceManager.GetString("MsgDeleteFigureWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to delete this Period and all assigned figures?.
        /// </summary>
        internal static string MsgDeletePeriodWarning {
            get {
                return ResourceManager.GetString("MsgDeletePeriodWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selection?.
        /// </summary>
        internal static string MsgDeleteSelection {
            get {
                return ResourceManager.GetString("MsgDeleteSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The current diagram is open. Close this diagram before you delete it..
        /// </summary>
        internal static string MsgDelPlantDocClose {
            get {
                return ResourceManager.GetString("MsgDelPlantDocClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete recommended value?.
        /// </summary>
        internal static string MsgDelRecValues {
            get {
                return ResourceManager.GetString("MsgDelRecValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to delete the selected diagram(s)?.
        /// </summary>
        internal static string MsgDelSelPlantDocs {
            get {
                return ResourceManager.GetString("MsgDelSelPlantDocs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove unknown Elements in the melleRen Diagram?.
        /// </summary>
        internal static string MsgDiagramCleanup {
            get {
                return ResourceManager.GetString("MsgDiagramCleanup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export of the diagram successfull completed..
        /// </summary>
        internal static string MsgDiagramExportOK {
            get {
                return ResourceManager.GetString("MsgDiagramExportOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document is already open. Do the next:
        ///1. Saving the current document
        ///1. Close the application
        ///2. restart the application
        ///3. load the updated document.
        /// </summary>
        internal static string MsgDocIsOpen {
            get {
                return ResourceManager.GetString("MsgDocIsOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error{0}. The document could not be saved. Try link again with database..
        /// </summary>
        internal static string MsgDocSaveConcurrency {
            get {
                return ResourceManager.GetString("MsgDocSaveConcurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while copying the recomendations. Error message &apos;{0}&apos;.
        /// </summary>
        internal static string MsgErrorApplyRecValues {
            get {
                return ResourceManager.GetString("MsgErrorApplyRecValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while saving the calculation schema. Error message &apos;{0}&apos;.
        /// </summary>
        internal static string MsgErrorCalcSchemaExport {
            get {
                return ResourceManager.GetString("MsgErrorCalcSchemaExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while importing the calculation schema. Error message &apos;{0}&apos; (inner message &apos;{1}&apos;).
        /// </summary>
        internal static string MsgErrorCalcSchemaImport {
            get {
                return ResourceManager.GetString("MsgErrorCalcSchemaImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while exporting the diagram. Error message &apos;{0}&apos;.
        /// </summary>
        internal static string MsgErrorChartExport {
            get {
                return ResourceManager.GetString("MsgErrorChartExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while importing the diagram. Error message &apos;{0}&apos;.
        /// </summary>
        internal static string MsgErrorChartImport {
            get {
                return ResourceManager.GetString("MsgErrorChartImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while creating report &apos;{0}&apos;.  Error message: &apos;{1}&apos;. Please check the validity of your report.
        /// </summary>
        internal static string MsgErrorCreateReport {
            get {
                return ResourceManager.GetString("MsgErrorCreateReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while backup the melleRen database%s. Erro message &apos;{0}&apos;..
        /// </summary>
        internal static string MsgErrorDbBackup {
            get {
                return ResourceManager.GetString("MsgErrorDbBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while restoring the melleRen database. Error message &apos;{0}&apos;..
        /// </summary>
        internal static string MsgErrorDbRestore {
            get {
                return ResourceManager.GetString("MsgErrorDbRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting backup. Error message &apos;{0}&apos;..
        /// </summary>
        internal static string MsgErrorDelBackup {
            get {
                return ResourceManager.GetString("MsgErrorDelBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while exporting the document. Error message &apos;{0}&apos;.
        /// </summary>
        internal static string MsgErrorDiagramExport {
            get {
                return ResourceManager.GetString("MsgErrorDiagramExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while initializing group for Recommendations. Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgErrorInParamSetup {
            get {
                return ResourceManager.GetString("MsgErrorInParamSetup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error message with ID &apos;{0}&apos; not found. Check your configuration!.
        /// </summary>
        internal static string MsgErrorMessageNotFound {
            get {
                return ResourceManager.GetString("MsgErrorMessageNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while accessing chart file &apos;{0}&apos;. Error message &apos;{1}&apos;.
        /// </summary>
        internal static string MsgErrorOpenFile {
            get {
                return ResourceManager.GetString("MsgErrorOpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while importing the report package. Error message &apos;{0}&apos;.Check that you are using a valid report package (*.melleRenReportPackage) file..
        /// </summary>
        internal static string MsgErrorReportImport {
            get {
                return ResourceManager.GetString("MsgErrorReportImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while saving the document. Error message &apos;{0}&apos;.
        /// </summary>
        internal static string MsgErrorSavingDoc {
            get {
                return ResourceManager.GetString("MsgErrorSavingDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while exporting the report package. Error message &apos;{0}&apos;.
        /// </summary>
        internal static string MsgErrorSystemReportExport {
            get {
                return ResourceManager.GetString("MsgErrorSystemReportExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating the melleRen database. Error message &apos;{0}&apos;..
        /// </summary>
        internal static string MsgExecSqlSkriptError {
            get {
                return ResourceManager.GetString("MsgExecSqlSkriptError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is an error while editing or updating the calculated figure. Error: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgFigureGridError {
            get {
                return ResourceManager.GetString("MsgFigureGridError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading a Kompakt report package requires an melleRen energy License..
        /// </summary>
        internal static string MsgImportNoEnergyLicense {
            get {
                return ResourceManager.GetString("MsgImportNoEnergyLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Given Backup file is not suitable for the melleRen db..
        /// </summary>
        internal static string MsgInvalidBackupFileName {
            get {
                return ResourceManager.GetString("MsgInvalidBackupFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid melleRen database structure.\nThe current melleRen version will not run with this database..
        /// </summary>
        internal static string MsgInvalidDb {
            get {
                return ResourceManager.GetString("MsgInvalidDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid connection info!.
        /// </summary>
        internal static string MsgInvalidEasyDbConnection {
            get {
                return ResourceManager.GetString("MsgInvalidEasyDbConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your license key is invalid.Check the license key for missing chars at end and begin of the key!.
        /// </summary>
        internal static string MsgInvalidLicenseKey {
            get {
                return ResourceManager.GetString("MsgInvalidLicenseKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is an error while editing or updating the layer. Error: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgLayerGridError {
            get {
                return ResourceManager.GetString("MsgLayerGridError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Install of license information failed!  Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgLicenseInstallFailed {
            get {
                return ResourceManager.GetString("MsgLicenseInstallFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License installation was successfull!.
        /// </summary>
        internal static string MsgLicenseInstallOK {
            get {
                return ResourceManager.GetString("MsgLicenseInstallOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License installation was successfull!.
        ///Some features or upgrades will be available after an application restart..
        /// </summary>
        internal static string MsgLicenseInstallRestart {
            get {
                return ResourceManager.GetString("MsgLicenseInstallRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License service cannot be started. Please read you license manual about how to install a license..
        /// </summary>
        internal static string MsgLicenseServiceTimeout {
            get {
                return ResourceManager.GetString("MsgLicenseServiceTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your service licence has not been updated, because the service time is expired. Please contact us in this case.
        /// </summary>
        internal static string MsgLicenseUpdateExpired {
            get {
                return ResourceManager.GetString("MsgLicenseUpdateExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License update failed!  Error message: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgLicenseUpdateFailed {
            get {
                return ResourceManager.GetString("MsgLicenseUpdateFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License update was successfull!.
        /// </summary>
        internal static string MsgLicenseUpdateOK {
            get {
                return ResourceManager.GetString("MsgLicenseUpdateOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License update was successfull!.
        ///Some features or upgrades will be available after an application restart..
        /// </summary>
        internal static string MsgLicenseUpdateRestart {
            get {
                return ResourceManager.GetString("MsgLicenseUpdateRestart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This application need .Net framework 3.5 Service Pack 1 to generate DOCX Reports. Please Install the required software and restart application..
        /// </summary>
        internal static string MsgNet35RequiredForDocx {
            get {
                return ResourceManager.GetString("MsgNet35RequiredForDocx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No database file &apos;{0}&apos; found in the local database directory.
        ///Operation terminated..
        /// </summary>
        internal static string MsgNoDbFile {
            get {
                return ResourceManager.GetString("MsgNoDbFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No write access for dababase files in folder (&apos;{0}&apos;)..
        /// </summary>
        internal static string MsgNoDbFileWriteAccess {
            get {
                return ResourceManager.GetString("MsgNoDbFileWriteAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No document selected..
        /// </summary>
        internal static string MsgNoDocumentInDB {
            get {
                return ResourceManager.GetString("MsgNoDocumentInDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local database ser not found (&apos;{0}&apos;)..
        /// </summary>
        internal static string MsgNoLocalDbServer {
            get {
                return ResourceManager.GetString("MsgNoLocalDbServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No parameter key and  alias transfer from clipboard valid..
        /// </summary>
        internal static string MsgNoParamKeyAlieasInClipboard {
            get {
                return ResourceManager.GetString("MsgNoParamKeyAlieasInClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No parameter key in clipboard valid / found..
        /// </summary>
        internal static string MsgNoParamKeyInClipboard {
            get {
                return ResourceManager.GetString("MsgNoParamKeyInClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No printer installed in this windows system. No reports can be printed..
        /// </summary>
        internal static string MsgNoPrinterInstalled {
            get {
                return ResourceManager.GetString("MsgNoPrinterInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No report period selected..
        /// </summary>
        internal static string MsgNoReportPeriod {
            get {
                return ResourceManager.GetString("MsgNoReportPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export of the diagram successfull completed. Only the system period will be exportet..
        /// </summary>
        internal static string MsgOnly1Period {
            get {
                return ResourceManager.GetString("MsgOnly1Period", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prepair to load Plantdocument &apos;{0}&apos;...
        ///File &apos;{1}&apos; Section &apos;{2}&apos;..
        /// </summary>
        internal static string MsgOpenDbDocNoServer {
            get {
                return ResourceManager.GetString("MsgOpenDbDocNoServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Database Server to open file &apos;{0}&apos;....
        /// </summary>
        internal static string MsgOpenDbNoServer {
            get {
                return ResourceManager.GetString("MsgOpenDbNoServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report file &apos;{0}&apos; exists. Overwrite?.
        /// </summary>
        internal static string MsgOverwriteRepFile {
            get {
                return ResourceManager.GetString("MsgOverwriteRepFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is an error while editing or updating the period. Error: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgPeriodGridError {
            get {
                return ResourceManager.GetString("MsgPeriodGridError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you really want to delte Backup file &apos;{0}&apos;?.
        /// </summary>
        internal static string MsgPromptDelBackup {
            get {
                return ResourceManager.GetString("MsgPromptDelBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excute the update script for the melleRen database?.
        /// </summary>
        internal static string MsgPromptExecSqlSkript {
            get {
                return ResourceManager.GetString("MsgPromptExecSqlSkript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup file &apos;{0}&apos; exists.
        ///Overwrite?.
        /// </summary>
        internal static string MsgPromptOverwriteBackup {
            get {
                return ResourceManager.GetString("MsgPromptOverwriteBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are is a old license rule in your application folder..
        ///
        ///Do you want to remove the license???.
        /// </summary>
        internal static string MsgPromptRemoveLicenseFiles {
            get {
                return ResourceManager.GetString("MsgPromptRemoveLicenseFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to replace this diagram?.
        /// </summary>
        internal static string MsgPromptReplaceDiagram {
            get {
                return ResourceManager.GetString("MsgPromptReplaceDiagram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to install a new License file?.
        /// </summary>
        internal static string MsgPromtInstallLicenseFile {
            get {
                return ResourceManager.GetString("MsgPromtInstallLicenseFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No default values available..
        /// </summary>
        internal static string MsgQuickCheckInfo {
            get {
                return ResourceManager.GetString("MsgQuickCheckInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset all user settings and exit program? (Restart required)ü.
        /// </summary>
        internal static string MsgResetUiParam {
            get {
                return ResourceManager.GetString("MsgResetUiParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recommended Value on Connection &apos;{0}&apos; Modified. Save Value?.
        /// </summary>
        internal static string MsgSaveOnChangedRecValues {
            get {
                return ResourceManager.GetString("MsgSaveOnChangedRecValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagram &apos;{0}&apos; modified. Save?.
        /// </summary>
        internal static string MsgSaveOnClosing {
            get {
                return ResourceManager.GetString("MsgSaveOnClosing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Diagram?.
        /// </summary>
        internal static string MsgSavePlantDoc {
            get {
                return ResourceManager.GetString("MsgSavePlantDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The melleRen program is already running..
        /// </summary>
        internal static string MsgSingleInstance {
            get {
                return ResourceManager.GetString("MsgSingleInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export of the report package successfull completed..
        /// </summary>
        internal static string MsgSystemReportExportOK {
            get {
                return ResourceManager.GetString("MsgSystemReportExportOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is an Error while editing or updating the parameter group. Error: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgUiParamGroupGridError {
            get {
                return ResourceManager.GetString("MsgUiParamGroupGridError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfer parameter key and aliases to clipboard. Depending on the criteria, the data transfer is done to the next 4 columns (Parameter Key, Alias calculation schema, Alias scripting, Alias import/export).
        /// </summary>
        internal static string MsgUpdataParamKeyAliasesFromClipboard {
            get {
                return ResourceManager.GetString("MsgUpdataParamKeyAliasesFromClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is an Error while assigning the chart. Error: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgUpdateFigureError {
            get {
                return ResourceManager.GetString("MsgUpdateFigureError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete this chart?.
        /// </summary>
        internal static string MsgUpdateFigureWarning {
            get {
                return ResourceManager.GetString("MsgUpdateFigureWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is an error while editing or updating the layer. Error: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgUpdateLayerError {
            get {
                return ResourceManager.GetString("MsgUpdateLayerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the selected entry? Existing values will be discarded..
        /// </summary>
        internal static string MsgUpdateLayerWarning {
            get {
                return ResourceManager.GetString("MsgUpdateLayerWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is an error while editing or updating the period. Error: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgUpdatePeriodError {
            get {
                return ResourceManager.GetString("MsgUpdatePeriodError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the selected entry? Existing values will be discarded..
        /// </summary>
        internal static string MsgUpdatePeriodWarning {
            get {
                return ResourceManager.GetString("MsgUpdatePeriodWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transfered {0} parameter(s) from melleRen.RB13 to melleRen Standard..
        /// </summary>
        internal static string MsgUpdateRB13StandardParams {
            get {
                return ResourceManager.GetString("MsgUpdateRB13StandardParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is an Error while assigning the parameter group. Error: &apos;{0}&apos;.
        /// </summary>
        internal static string MsgUpdateUiParamGroupError {
            get {
                return ResourceManager.GetString("MsgUpdateUiParamGroupError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the selected entry? Existing values will be discarded..
        /// </summary>
        internal static string MsgUpdateUiParamGroupWarning {
            get {
                return ResourceManager.GetString("MsgUpdateUiParamGroupWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The database auto connecction is unchecked.
        ///The demo database will be used for next start..
        /// </summary>
        internal static string MsgUseDemoDB {
            get {
                return ResourceManager.GetString("MsgUseDemoDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data will be overwritten! Are you sure?.
        /// </summary>
        internal static string MsgWarningApplyRecValues {
            get {
                return ResourceManager.GetString("MsgWarningApplyRecValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All manually typened recommended values will be deleted! Are you Sure?.
        /// </summary>
        internal static string MsgWarningPasteRecValues {
            get {
                return ResourceManager.GetString("MsgWarningPasteRecValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to melleRen-Diagram.
        /// </summary>
        internal static string NewPlantName {
            get {
                return ResourceManager.GetString("NewPlantName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {new group}.
        /// </summary>
        internal static string NewUiGroupName {
            get {
                return ResourceManager.GetString("NewUiGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New parameter key.
        /// </summary>
        internal static string NewUiParamGroupKey {
            get {
                return ResourceManager.GetString("NewUiParamGroupKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nitrification reactor.
        /// </summary>
        internal static string NitriTank {
            get {
                return ResourceManager.GetString("NitriTank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Chart Template Selected!.
        /// </summary>
        internal static string NoChartTemplateSelected {
            get {
                return ResourceManager.GetString("NoChartTemplateSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No color.
        /// </summary>
        internal static string NoColor {
            get {
                return ResourceManager.GetString("NoColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No layer selected!.
        /// </summary>
        internal static string NoLayerSelected {
            get {
                return ResourceManager.GetString("NoLayerSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No access to Nevron Open Charts library. You have to license Nevron Open Charts to use this feature..
        /// </summary>
        internal static string NoNevronRegAccessMsg {
            get {
                return ResourceManager.GetString("NoNevronRegAccessMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No period selected!.
        /// </summary>
        internal static string NoPeriodSelected {
            get {
                return ResourceManager.GetString("NoPeriodSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing selected!.
        /// </summary>
        internal static string NothingSelected {
            get {
                return ResourceManager.GetString("NothingSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No parameter key.
        /// </summary>
        internal static string NotSpecified {
            get {
                return ResourceManager.GetString("NotSpecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Diagram.
        /// </summary>
        internal static string OpenDialogTitle {
            get {
                return ResourceManager.GetString("OpenDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load recommended values.
        /// </summary>
        internal static string OpeningRecValueForn {
            get {
                return ResourceManager.GetString("OpeningRecValueForn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant.
        /// </summary>
        internal static string Plant {
            get {
                return ResourceManager.GetString("Plant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant component.
        /// </summary>
        internal static string PlantComponent {
            get {
                return ResourceManager.GetString("PlantComponent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagrams.
        /// </summary>
        internal static string PlantDocuments {
            get {
                return ResourceManager.GetString("PlantDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process flow link.
        /// </summary>
        internal static string PlantLink {
            get {
                return ResourceManager.GetString("PlantLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant schema.
        /// </summary>
        internal static string PlantSchema {
            get {
                return ResourceManager.GetString("PlantSchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagram templates.
        /// </summary>
        internal static string PlantTemplates {
            get {
                return ResourceManager.GetString("PlantTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to melleRen - Energy diagram, balance and report tool for wastewater treatment plants and for energy management.
        /// </summary>
        internal static string ProductTitle {
            get {
                return ResourceManager.GetString("ProductTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program error.
        /// </summary>
        internal static string ProgException {
            get {
                return ResourceManager.GetString("ProgException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Properties.
        /// </summary>
        internal static string PropertyPanelTitle {
            get {
                return ResourceManager.GetString("PropertyPanelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Publish report.
        /// </summary>
        internal static string PublishReport {
            get {
                return ResourceManager.GetString("PublishReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ready.
        /// </summary>
        internal static string Ready {
            get {
                return ResourceManager.GetString("Ready", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        internal static string RecDateCaption {
            get {
                return ResourceManager.GetString("RecDateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        internal static string RecMonth {
            get {
                return ResourceManager.GetString("RecMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remarks.
        /// </summary>
        internal static string Remarks {
            get {
                return ResourceManager.GetString("Remarks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove value.
        /// </summary>
        internal static string RemoveRecValue {
            get {
                return ResourceManager.GetString("RemoveRecValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove unknown link...
        /// </summary>
        internal static string RemovingUknLink {
            get {
                return ResourceManager.GetString("RemovingUknLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove unknown links...
        /// </summary>
        internal static string RemovingUknLinks {
            get {
                return ResourceManager.GetString("RemovingUknLinks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove unknown shape...
        /// </summary>
        internal static string RemovingUknShape {
            get {
                return ResourceManager.GetString("RemovingUknShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove unknown shapes...
        /// </summary>
        internal static string RemovingUknShapes {
            get {
                return ResourceManager.GetString("RemovingUknShapes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report documents.
        /// </summary>
        internal static string ReportDocuments {
            get {
                return ResourceManager.GetString("ReportDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report files.
        /// </summary>
        internal static string ReportFiles {
            get {
                return ResourceManager.GetString("ReportFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kompakt report package.
        /// </summary>
        internal static string ReportPackageFile {
            get {
                return ResourceManager.GetString("ReportPackageFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kompakt report package files (melleRenReportPackage)|*.melleRenReportPackage.
        /// </summary>
        internal static string ReportPackageFiles {
            get {
                return ResourceManager.GetString("ReportPackageFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Microsoft Sans Serif;}}\f0\fs17 \b Backup of plant @PlantName@\b0\par Plant GUID: @PlantGuid@\par From computer @ComputerName@ on @B [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string RtfBackupInfoTemplate {
            get {
                return ResourceManager.GetString("RtfBackupInfoTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Microsoft Sans Serif;}}\f0\fs17 \b @DiagramType@ of plant @PlantName@\b0\par Plant GUID: @PlantGuid@\par Exported from computer @Com [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string RtfDiagramFileInfoTemplate {
            get {
                return ResourceManager.GetString("RtfDiagramFileInfoTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter set in databse is used.
        /// </summary>
        internal static string RTS_Database {
            get {
                return ResourceManager.GetString("RTS_Database", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter set in selected file is used.
        /// </summary>
        internal static string RTS_File {
            get {
                return ResourceManager.GetString("RTS_File", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use default parameter setting.
        /// </summary>
        internal static string RTS_None {
            get {
                return ResourceManager.GetString("RTS_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Diagram.
        /// </summary>
        internal static string SaveAsDialogTitle {
            get {
                return ResourceManager.GetString("SaveAsDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving document...
        /// </summary>
        internal static string SavingDocument {
            get {
                return ResourceManager.GetString("SavingDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving diagram...
        /// </summary>
        internal static string SavingPlantDoc {
            get {
                return ResourceManager.GetString("SavingPlantDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving diagram...
        /// </summary>
        internal static string SavingPlantShema {
            get {
                return ResourceManager.GetString("SavingPlantShema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SBR.
        /// </summary>
        internal static string SBR {
            get {
                return ResourceManager.GetString("SBR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hint: The predefined energy diagrams are formatted to fit on an A3 landscape page. Please use a suitable paper size for printing..
        /// </summary>
        internal static string SelectPlantTemplate {
            get {
                return ResourceManager.GetString("SelectPlantTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settling tank.
        /// </summary>
        internal static string SettlementTank {
            get {
                return ResourceManager.GetString("SettlementTank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Report.
        /// </summary>
        internal static string ShowReport {
            get {
                return ResourceManager.GetString("ShowReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        internal static string StartButtonText {
            get {
                return ResourceManager.GetString("StartButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start melleRen Database Server.
        /// </summary>
        internal static string StartingSqlServer {
            get {
                return ResourceManager.GetString("StartingSqlServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to melleRen Database Server did not start. Please read the manual for start-up instructions and troubleshooting..
        /// </summary>
        internal static string StartingSqlServerFailed {
            get {
                return ResourceManager.GetString("StartingSqlServerFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not show warnings..
        /// </summary>
        internal static string SuppressWarning {
            get {
                return ResourceManager.GetString("SuppressWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not show this message again..
        /// </summary>
        internal static string SupressMessage {
            get {
                return ResourceManager.GetString("SupressMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update melleRen-Diagram with Model..
        /// </summary>
        internal static string SyncDiagramWithModel {
            get {
                return ResourceManager.GetString("SyncDiagramWithModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open tank.
        /// </summary>
        internal static string Tank {
            get {
                return ResourceManager.GetString("Tank", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: {0};n
        ///
        ///Stacktrace: {1};n
        ///
        ///Continue with application?.
        /// </summary>
        internal static string ThreadExceptionMessage {
            get {
                return ResourceManager.GetString("ThreadExceptionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The application will terminated. Press yes to confirm but before restart the program we suggest that you save active documents..
        /// </summary>
        internal static string ThreadExceptionTerminate {
            get {
                return ResourceManager.GetString("ThreadExceptionTerminate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Caution.
        /// </summary>
        internal static string ThreadExceptionTerminateCaption {
            get {
                return ResourceManager.GetString("ThreadExceptionTerminateCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Try restart application  after 5 sec....
        /// </summary>
        internal static string TmProgramTerminated {
            get {
                return ResourceManager.GetString("TmProgramTerminated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting melleRen-Program automatically after application abort....
        /// </summary>
        internal static string TmStartingProgram {
            get {
                return ResourceManager.GetString("TmStartingProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string TraceLevel_Error {
            get {
                return ResourceManager.GetString("TraceLevel_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        internal static string TraceLevel_Info {
            get {
                return ResourceManager.GetString("TraceLevel_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string TraceLevel_Off {
            get {
                return ResourceManager.GetString("TraceLevel_Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verbose.
        /// </summary>
        internal static string TraceLevel_Verbose {
            get {
                return ResourceManager.GetString("TraceLevel_Verbose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string TraceLevel_Warning {
            get {
                return ResourceManager.GetString("TraceLevel_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error log.
        /// </summary>
        internal static string TracePanelTitle {
            get {
                return ResourceManager.GetString("TracePanelTitle", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
