/*
 * Prints every import definition as an ID and name table sorted by ImportDefID. Each column is as
 * wide as its longest value or its caption, whichever is larger, so the header and the dashed rule
 * line up with the rows.
 */
using System;
using System.Linq;
using Melleren.Common;
using Melleren.Facade;
using ImportDefinitionRow = Melleren.Common.PlantDocumentData.ImportDefinitionRow;

namespace Melleren.Cmd.Util
{
    internal class CmdListImportDefs : CommandBase
    {
        #region Public Methods (1) 

        public override ExitCodes Execute()
        {
            ImportDefinitionRow[] rows = Document.ImportDefinition.Select(String.Empty, "ImportDefID") as ImportDefinitionRow[];
            string cap1 = "ImportDefID";
            string cap2 = "Name";
            int len1 = 0;
            int len2 = 0;
            // The guard is needed because Max throws on no rows. With IDs up to 3 digits and a
            // longest name of 20 characters, the widths become 11 (the length of "ImportDefID")
            // and 20.
            if (rows.Length > 0)
            {
                len1 = rows.Max(r => r.ImportDefId.ToString().Length);
                len2 = rows.Max(r => r.Name.Length);
            }
            len1 = Math.Max(len1, cap1.Length);
            len2 = Math.Max(len2, cap2.Length);
            WriteLine(cap1.PadRight(len1) + '\t' + cap2.PadRight(len2));
            WriteLine(new String('-', len1) + '\t' + new String('-', len2));
            foreach (ImportDefinitionRow row in rows)
            {
                Write(row.ImportDefId.ToString().PadLeft(len1));
                Write("\t");
                WriteLine(row.Name.PadRight(len2));
            }

            return ExitCodes.OK;
        }

        #endregion Public Methods 
    }
}
