using System;

namespace Melleren.Common
{
    /// <summary>
    /// Kind of document the program opens. UiPlant is the plant document as the user interface
    /// shows it, the same as Plant. Unknown is what AlyFiles.GetDocumentType gives for a file
    /// extension no document belongs to.
    /// </summary>
    public enum DocumentType
    {
        Unknown = 0,
        Plant = 1,
        UiPlant = 1,
        Report = 2
    }
}
