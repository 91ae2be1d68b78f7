using System;
using Melleren.Properties;
using Melleren.Facade;
using Melleren.Common;

namespace Melleren
{
	/// <summary>
	/// Kann aus Strings komplexe Nachrichten aufbauen.
	/// Diese können darstellbar sein oder erst noch von Platzhaltern substituiert werden,
	/// die in <c>Body</c> und <c>Title</c> angegeben werden!
	/// </summary>
	internal class MessageBuilder
	{
		private const string TitleTag = "@Title";
		private const string BodyTag = "@Body";

		// RTF-Dokument mit dem HTML-Equivalent:
		//<html><head><title>Formatierter Text</title></head>
		//<body>
		//  <center><b>@Title</b></center> 
		//  <p><font face="Verdana">@Body<br></font>
		//</body>
		//</html> 
		private const string RtfMessageTemplate =
			@"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil Verdana;}{\f1\fnil\fcharset0 Verdana;}}\viewkind4\uc1\pard\b\f0\fs16\par\pard\qc\f1 @Title\par\pard\f0\par\b0\f1 @Body\fs26\par}";


		private const string RtfWarningTemplate =
			@"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil Verdana;}{\f1\fnil\fcharset0 Verdana;}}{\colortbl ;\red165\green42\blue42;}\viewkind4\uc1\pard\cf1\b\f0\fs16\par\pard\qc\f1 @Title\par\pard\cf0\f0\par\b0\f1 @Body\fs26\par}";


		private const string RtfErrorTemplate =
			@"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil Verdana;}{\f1\fnil\fcharset0 Verdana;}}{\colortbl ;\red255\green0\blue0;}\viewkind4\uc1\pard\cf1\b\f0\fs16\par\pard\qc\f1 @Title\cf0\par\pard\f0\par\b0\f1 @Body\fs26\par}";


		private const string RtfInfoTemplate =
			@"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil Verdana;}{\f1\fnil\fcharset0 Verdana;}}{\colortbl ;\red0\green0\blue139;}\viewkind4\uc1\pard\cf1\b\f0\fs16\par\pard\qc\f1 @Title\par\pard\cf0\f0\par\b0\f1 @Body\fs26\par}";

		string _title = null;
		string _body = null;

		public MessageBuilder()
		{
			_title = string.Empty;
			_body = string.Empty;
		}

		#region Properties

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string Body
		{
			get { return _body; }
			set { _body = value; }
		}

		#endregion

		#region RTF-Nachricht

		private string GetRtfTemplate(MessageType msgType)
		{
			// Any other type, including MessageType.Message, gets the template without a colour
			// table.
			if (msgType == MessageType.Info)
				return RtfInfoTemplate;
			else if (msgType == MessageType.Warning)
				return RtfWarningTemplate;
			else if (msgType == MessageType.Error)
				return RtfErrorTemplate;
			else
				return RtfMessageTemplate;
		}

		public string GetRtfMessage(MessageType msgType)
		{
			// The Title and Body text is escaped before newlines are converted, so the inserted
			// "\line " control words stay active. The templates contain no line breaks, so only
			// newlines from Title or Body are affected. Example: Body "a\r\nb" becomes "a\line b".
			return GetRtfTemplate(msgType)
				.Replace(TitleTag, Escape(Title))
				.Replace(BodyTag, Escape(Body))
				.Replace(Environment.NewLine, "\\line ");
		}

		/// <summary>
		/// Ersetzt gültige RTF-Tags in einem String durch ihre escapte Form. 
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		internal static string Escape(string s) 
		{
			// Backslashes must be doubled first. Otherwise the backslashes added for braces would
			// be doubled too: "a{b" would become "a\\{b", which RTF reads as a literal backslash
			// followed by an opening group.
			s = s.Replace(@"\", @"\\");
			s = s.Replace("{", @"\{");
			s = s.Replace("}", @"\}");
			return s;
		}

		/// <summary>
		/// Liefert die Nachricht als RTF-String von der Art <c>MessageType.Message</c>.
		/// </summary>
		/// <returns></returns>
		public string GetRtfMessage()
		{
			return GetRtfMessage(MessageType.Message);
		}

		#endregion

		#region String aufbereiten

		/// <summary>
		/// Baut die Nachricht aus den <c>args</c> zusammen wie sie in einer Ressourcendatei
		/// angegeben wurde.
		/// </summary>
		/// <param name="resName">Name des Eintrags in der Ressource</param>
		/// <param name="args">Parameter, die in die Nachricht eingefügt werden sollen</param>
		public void BuildFromResource(string resName, params object[] args)
		{
			String msgText = Melleren.Properties.Strings.Find(resName);

			try
			{
				// A call without arguments passes an empty array, not null. Formatting still runs
				// then, and a text containing "{0}" throws and lands in the catch.
				if (args != null)
					msgText = String.Format(msgText, args);
			}
			catch
			{
				// Keinen Abbruch bei String-Formatierungsfehler.
				// String aus Ressource als Nachricht übernehmen
				// mit Meldung, dass bei Substitution der Parameter ein Fehler aufgetreten ist.
				msgText = Properties.StringResources.ExSubstParam + Environment.NewLine 
					+ msgText;
			}

			// When the XML route reports false, the text is split into title and body.
			if (!BuildFromXML(msgText, args))
			{
				BuildFromText(msgText, args);
			}
		}

		/// <summary>
		/// Baut die Nachricht aus den <c>args</c> zusammen, indem der Titel (Text bis CRLF)
		/// und der Nachrichtentext (Rest) getrennt übernommen werden.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="args"></param>
		public void BuildFromText(string text, params object[] args)
		{
			// Zuerst immer in Kopf und Text auftrennen
			int i = text.IndexOf(Environment.NewLine);
			// Text without a newline, or starting with one (i == 0), becomes the title alone with
			// an empty body.
			if (i > 0)
			{
				Title = text.Substring(0, i);
				int j = i + Environment.NewLine.Length;
				if (j < text.Length)
				{
					// Example: "Fehler\r\n\r\nDetails\r\n" gives Title "Fehler" and Body
					// "Details". Only the body is trimmed.
					Body = text.Substring(j, text.Length - j)
						.Trim("\r\n\t ".ToCharArray());
				}
				else
					Body = String.Empty;
			}
			else
			{
				Title = text; 
				Body = String.Empty;
			}
		}


		/// <summary>
		/// Baut den Nachrichtentext aus der XML-Darstellung in Ressourcen heraus.
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public bool BuildFromXML(string xml, params object[] args)
		{
			return false;
		}

		#endregion
	}
}
