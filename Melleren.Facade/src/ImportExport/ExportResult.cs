/*
 * Holds the outcome of an export: a result code, the number of records exported, the first and
 * last day exported, and a list of messages, each made of a level and a text.
 */
using System;
using System.Collections.Generic;

namespace Melleren.Facade.ImportExport
{
	public class ExportResult
	{
		internal List<DataExchangeMessage> _messages = new List<DataExchangeMessage>();

		private ResultCode _resultCode;
		private int m_iRecordsExported;
		/// <summary>
		/// Starts at DateTime.MaxValue while the last day starts at MinValue, so a result whose
		/// days were never set has its first day after its last day.
		/// </summary>
		private DateTime m_FirstDay = DateTime.MaxValue;
		private DateTime m_LastDay = DateTime.MinValue;
		
		public ResultCode ResultCode
		{
			get { return _resultCode; }
			set {_resultCode = value;}
		}
		
		public int RecordsExported
		{
			get { return m_iRecordsExported; }
			set {m_iRecordsExported = value;}
		}
		
		/// <summary>
		/// The property has no setter, but it returns the list itself, so callers add messages to
		/// it directly.
		/// </summary>
		public List<DataExchangeMessage> Messages
		{
			get { return _messages; }
		}

        public DateTime FirstDayExported
        {
            get { return m_FirstDay; }
            set { m_FirstDay = value; }
        }

        public DateTime LastDayExported
        {
            get { return m_LastDay; }
            set { m_LastDay = value; }
        }
    }

    public class DataExchangeMessage
    {
        private MessageLevel m_Level;
        public MessageLevel Level
        {
            get { return m_Level; }
            set { m_Level = value; }
        }

        private string m_sText = String.Empty;
        public string Text
        {
            get { return m_sText; }
            set { m_sText = value; }
        }

        public override string ToString()
        {
            // Formats as "level - text", where the level is turned into text by Strings.Find.
            return string.Format("{0} - {1}", Strings.Find(m_Level), m_sText);
        }
    }
}
