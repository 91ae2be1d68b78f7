/*
 * Prints the registered license name, the edition and the expiration date from the current
 * permissions, shows "(keines)" when the date is DateTime.MaxValue, and returns OK.
 */
using System;
using Melleren.Common;
using Melleren.Facade;

namespace Melleren.Cmd.Util
{
    internal class CmdLicenseInfo : CommandBase
    {
        #region Public Methods (1) 

        public override ExitCodes Execute()
        {
            WriteLine("Lizenz:      " + Perms.RegName);
            WriteLine("Edition:     " + Perms.RegVersion);
            WriteLine("Ablaufdatum: " + (Perms.ExpirationDate == DateTime.MaxValue ? "(keines)" : Perms.ExpirationDate.ToShortDateString()));
            return ExitCodes.OK;
        }

        #endregion Public Methods 

    }
}
