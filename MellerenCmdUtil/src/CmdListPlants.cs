/*
 * Lists the plant documents found at the configured data source as GUID and name. Unlike the other
 * list commands, it asks PlantSystem directly, using a DataSourcePath built from SourceType and
 * the connection string. It therefore needs no plant GUID or plant name and loads no document. The
 * computed widths size the header and the dashed rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melleren.Common;
using Melleren.Facade;

namespace Melleren.Cmd.Util
{
    internal class CmdListPlants : CommandBase
    {
        #region Public Methods (1) 

        public override ExitCodes Execute()
        {
            PlantListDictionary list = PlantSystem.GetPlantList(new DataSourcePath(Program.AppConfig.DatabaseConnection.SourceType, ConnectionString));
            string cap1 = "PlantGUID";
            string cap2 = "Name";
            int len1 = 0;
            int len2 = 0;
            // Max would throw on an empty plant list, which is why it runs only when the list has
            // entries.
            if (list.Count > 0)
            {
                len1 = (from s in list.Values
                        where s.PlantGuid != null
                        select s.PlantGuid.ToString().Length).Max();
                len2 = (from s in list.Values
                        where s.Name != null
                        select s.Name.Length).Max();
            }
            len1 = Math.Max(len1, cap1.Length);
            len2 = Math.Max(len2, cap2.Length);
            WriteLine(cap1.PadRight(len1) + '\t' + cap2.PadRight(len2));
            WriteLine(new String('-', len1) + '\t' + new String('-', len2));
            foreach (KeyValuePair<Guid, PlantListItem> item in list)
                WriteLine(string.Format("{0}\t{1}", item.Value.PlantGuid, item.Value.Name));
            return ExitCodes.OK;
        }

        #endregion Public Methods 
    }
}
