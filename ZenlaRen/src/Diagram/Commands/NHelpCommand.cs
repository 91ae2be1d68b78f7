/*
 * Provides help commands; GetHelpCommands returns a single About command.
 */
using System;
using System.Collections;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;

namespace ZenlaRen.Diagram.Commands
{
	[Serializable]
	internal class NHelpCommand : ZenlaRenCommand
	{
		internal NHelpCommand( NCommandType type ): base(type)
		{
			m_CommandRange = CommandRange.Help;
		}

		/// <summary>
		/// Adds no conditions of its own, so availability rests on the inherited checks: a bound
		/// document and an ID in 900–999.
		/// </summary>
		public override bool CanExecute()
		{
			if ( !base.CanExecute() )
				return false;
			return true;
		}

		public override bool IsChecked()
		{
			return false;
		}

		/// <summary>
		/// Returns true when the command can run, but changes no state and does not repaint.
		/// </summary>
		public override bool Execute( Object param )
		{
			if ( !CanExecute() )
				return false;
			return true;
		}

		internal static ArrayList GetHelpCommands()
		{
			ArrayList commands = new ArrayList();
			NHelpCommand	cmd	= new NHelpCommand( NCommandType.Command );
			cmd.Description		= "About";
			cmd.ID				= (int)CommandID.ID_HELP_ABOUT;
			commands.Add(cmd);

			return commands;
		}
	}
}
