/*
 * Runs one library job, chosen by the first argument, and returns an exit code. The code is 0 when
 * the job ran, 1 when the receive source cannot be opened, and 2 when the arguments fit no job.
 * port, send and receive each show a settings dialog modally and return after it closes. log
 * appends one line to the log file.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.IO.Ports;
using DalbeRia;
using JalraLin;
using SetDataBase;
using SetSendInfo;

namespace Example
{
	/// <summary>
	/// Does the host program's part for each job of the library.
	/// </summary>
	public static class Program
	{
		const string Usage = "usage: Example port | log FOLDER MODE TEXT... | send | receive SOURCE SETTINGSFILE";

		[STAThread]
		static int Main(string[] args)
		{
			// No arguments leaves job empty, which fits no branch and ends in the usage message.
			string job = args.Length > 0 ? args[0] : "";
			if (job == "port" && args.Length == 1)
			{
				通信情報CL comset = new 通信情報CL();
				using (PortSettingsForm form = new PortSettingsForm(SerialPort.GetPortNames(), comset, new 通信条件読取保存CL()))
				{
					form.ShowDialog();
				}
				// Prints what the dialog left in comset. A new 通信情報CL has no port and speed 0, so
				// a dialog closed without 設定 taking a port prints an empty port and 0.
				Console.WriteLine("{0} {1}", comset.通信ﾎﾟｰﾄ, comset.通信ｽﾋﾟｰﾄﾞ);
			}
			else if (job == "log" && args.Length >= 3)
			{
				// LogData takes the mode first, then the folder. int.Parse throws when MODE is not
				// a number.
				using (LogData log = new LogData(int.Parse(args[2]), args[1]))
				{
					// Joins args[3] onward with spaces, so "log logs 0 a b" writes "a b". With no
					// TEXT the join covers zero elements and an empty line is written.
					log.LogSw.WriteLine(string.Join(" ", args, 3, args.Length - 3));
				}
			}
			else if (job == "send" && args.Length == 1)
			{
				using (送信情報設定 form = new 送信情報設定(new SetData.TxInfo()))
				{
					form.ShowDialog();
				}
			}
			else if (job == "receive" && args.Length == 3)
			{
				OleDbConnection cn;
				try
				{
					// Connect throws when the source cannot be opened. The message goes to stderr
					// and the job ends with 1 before any form is shown.
					cn = Connect(args[1]);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("{0}: {1}", args[1], e.Message);
					return 1;
				}
				using (SetDataBaseForm form = new SetDataBaseForm(cn, args[2]))
				{
					// Set before ShowDialog so the form already knows at load time that the source
					// is a workbook.
					form.ExcelFlg = IsExcel(args[1]);
					form.ShowDialog();
				}
			}
			else
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}
			return 0;
		}

		static bool IsExcel(string source)
		{
			string ext = Path.GetExtension(source).ToLower();
			// ToLower makes the check ignore case, so "SHIP.XLSX" counts. A path without an
			// extension gives "" and does not count.
			return ext == ".xls" || ext == ".xlsx";
		}

		/// <summary>
		/// Opens the source with the connection string that 送信情報設定 builds for its extension.
		/// </summary>
		public static OleDbConnection Connect(string source)
		{
			string ext = Path.GetExtension(source).ToLower();
			OleDbConnection cn = new OleDbConnection();
			// .mdb and .xls take the Jet 4.0 provider, and every other extension, .xlsx included,
			// takes ACE 12.0. Both Excel extensions also get Excel 8.0 extended properties.
			// Example: "ship.xlsx" opens with ACE and Excel 8.0.
			cn.ConnectionString = (ext == ".mdb" || ext == ".xls" ? "Provider=Microsoft.Jet.OLEDB.4.0" : "Provider=Microsoft.ACE.OLEDB.12.0")
				+ ";Password=\"\";User ID=Admin"
				+ (IsExcel(source) ? ";Extended Properties=Excel 8.0" : ";Extended Properties=\"\"")
				+ ";Data Source=" + source + ";Mode=ReadWrite|Share Deny None;Persist Security Info=False";
			// Open throws on a missing or unreadable source, so callers get either an open
			// connection or an exception.
			cn.Open();
			return cn;
		}
	}
}
