/*
 * Opens an append-mode log file in the folder wf, named DalbeRia plus a date stamp chosen by mode,
 * and writes a column header and a dashed rule only when that file did not already exist. Callers
 * write entries through the public LogSw writer, and Dispose flushes and closes it.
 */
using System;
using System.IO;
using System.Text;

namespace DalbeRia
{
	public class LogData : IDisposable
	{
		public LogData(int mode, string wf)
		{
			// Maximum capacity is 1024, so a folder path that pushes the name past 1024 characters
			// makes Append throw.
			this.sb = new StringBuilder(512, 1024);
			this.sb.Append(wf);
			if (!wf.EndsWith("\\"))
			{
				this.sb.Append("\\");
			}
			this.sb.Append("DalbeRia");
			DateTime now = DateTime.Now;
			this.dt = now;
			switch (mode)
			{
			case 0:
				// Mode 0 gives one file a day, e.g. DalbeRia2024-03-05.log; mode 1 a month;
				// anything else a year.
				this.sb.AppendFormat("{0:yyyy-MM-dd}.log", now);
				break;
			case 1:
				this.sb.AppendFormat("{0:yyyy-MM}.log", now);
				break;
			default:
				this.sb.AppendFormat("{0:yyyy}.log", now);
				break;
			}
			this.LogFile = this.sb.ToString();
			this.sb.Clear();
			// The check must come before the StreamWriter is created, since opening in append mode
			// creates the file and the header would then never be written.
			if (File.Exists(this.LogFile) == false)
			{
				this.sb.Append("日付        時刻      BHTﾌｧｲﾙ        通信結果  状態");
			}
			this.LogSw = new StreamWriter(this.LogFile, true);
			// The builder is non-empty only when a header was staged for a new file.
			if (this.sb.Length > 0)
			{
				this.LogSw.WriteLine(this.sb.ToString());
				this.LogSw.Flush();
				this.sb.Clear();
				this.sb.Append("-------------------------------------------------------------------------------");
				this.LogSw.WriteLine(this.sb.ToString());
				this.LogSw.Flush();
			}
		}

		private void CloseLog()
		{
			this.LogSw.Flush();
			this.LogSw.Close();
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			// Both branches end up flushing and closing the same writer.
			if (disposing)
			{
				this.LogSw.Flush();
				this.LogSw.Close();
			}
			else
			{
				this.CloseLog();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public StreamWriter LogSw;
		private DateTime dt;
		private string LogFile;
		private StringBuilder sb;
	}
}
