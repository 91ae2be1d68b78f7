/*
 * Holds the outcome of an import: a result code, the number of records imported, the first and
 * last day imported, and the DataExchangeMessage entries gathered along the way.
 */
using System;
using System.Collections.Generic;

namespace Melleren.Facade.ImportExport
{
	public class ImportResult
	{
		private ResultCode _resultCode;
		/// <summary>
		/// As in ExportResult, the first day starts at MaxValue and the last day at MinValue until
		/// they are set.
		/// </summary>
		private DateTime m_FirstDay=DateTime.MaxValue;
        private DateTime m_LastDay=DateTime.MinValue;
		private int m_iRecordsImported;
		internal List<DataExchangeMessage> _messages = new List<DataExchangeMessage>();

		public ResultCode ResultCode
		{
			get{return _resultCode;}
			set{_resultCode= value;}
		}
		
		public DateTime FirstDayImported
		{
			get{return m_FirstDay;}
			set{m_FirstDay = value;}
		}

		public DateTime LastDayImported
		{
			get{return m_LastDay;}
			set{m_LastDay = value;}
		}
		
		public int RecordsImported
		{
			get{return m_iRecordsImported;}
			set{m_iRecordsImported = value;}
		}
		
		public List<DataExchangeMessage> Messages
		{
			get{return _messages;}
		}
	}
}
