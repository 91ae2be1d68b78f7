using System;

namespace Melleren.Framework
{
    /// <summary>
    /// What a flow's label shows: its key, its name or both (the flags combined). Stored by type
    /// name and value in the document settings.
    /// </summary>
    [Flags]
    public enum FlowLabelText
    {
        Key = 1,
        Name = 2,
        KeyAndName = Key | Name
    }
}
