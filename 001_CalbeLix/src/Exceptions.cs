/*
 * Defines an application exception that, as soon as it is constructed, appends a detailed report
 * to a text log in the current working directory and shows the same description in a message box.
 * One constructor can also end the process after reporting. The version of a library file beside
 * the program is looked up for the report.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;



namespace Dalrilin
{
	public class DalrilinException : ApplicationException 
	{
		public DalrilinException( string FunMsg) : base(FunMsg)
		{

			Write(FunMsg);

		}
		/// <summary>
		/// When end is true, the process exits with code 20 after logging and the dialog, so the
		/// exception never reaches any caller.
		/// </summary>
		public DalrilinException( bool end, string FunMsg) : base(FunMsg)
		{

			Write(FunMsg);
			if(end)
				Environment.Exit(20);
	
		}
		

		private void Write(string FunMsg)
		{
			string Stack=Environment.StackTrace;
			// TickCount is in milliseconds since system start, so this is uptime in seconds, split
			// into hours, minutes and seconds. For example, 3,725,000 ms gives 3725 s, so h=1,
			// tim=125, m=2, tim=5, printed unpadded as 1:2:5.
			long tim=Environment.TickCount/1000;
			long h=tim/3600;
			tim-=h*3600;
			long m=tim/60;
			tim-=m*60;

			string Path=System.IO.Path.Combine(Environment.CurrentDirectory, "ListaBledow.txt");
			StreamWriter w= File.AppendText(Path);
			w.BaseStream.Seek(0,SeekOrigin.End);
			w.WriteLine("=======================================================================================");
			w.WriteLine("");
			w.WriteLine("Moment wystąpienia: "+DateTime.Now.ToShortDateString()+" "+DateTime.Now.ToLongTimeString());
			w.WriteLine("Wywołanie programu: "+Environment.CommandLine);
			w.WriteLine("Ilość pamięci zajętej przez program: "+(Environment.WorkingSet/1024)+"kb");
			w.WriteLine("Wersja programu: "+Environment.Version.ToString());
			w.WriteLine("Wersja biblioteki: "+GetFileVersion(null,"DalrilinGrid.dll"));
			w.WriteLine("Na systemie: "+Environment.OSVersion);
			w.WriteLine("Pracującym: "+h+":"+m+":"+tim);
			w.WriteLine("Dla użytkownika: "+Environment.MachineName+@"\\"+Environment.UserName);
			w.WriteLine("");
			// Message holds FunMsg here, because both constructors pass it to the base class.
			w.WriteLine("Opis błędu systemowego: "+Message);
			w.WriteLine("Wewnętrzny opis błędu:");
			w.WriteLine("\t"+FunMsg);
			w.WriteLine("Stos wywołań funkcji:");
			w.WriteLine(Environment.StackTrace);
			w.WriteLine("");
			w.WriteLine("W sprawie błędu proszę skontaktować się z firmą Dalrilin Systems");
			w.WriteLine("=======================================================================================");
			w.WriteLine("");w.WriteLine("");
			w.Close();
			string dialog="Wewnętrzny opis błędu:\n\r\t"+FunMsg+"\n\r";
			dialog+="Stos wywołań funkcji:\n\r"+Environment.StackTrace;
			MessageBox.Show(dialog);
		}

		/// <summary>
		/// A null path means the current directory. A missing file gives descriptive text instead
		/// of an exception, so the report can still be written.
		/// </summary>
		private string GetFileVersion(string path,string file)
		{
			string fpath;
			if(path!=null)
				fpath=System.IO.Path.Combine(path, file);
			else
				fpath=System.IO.Path.Combine(Environment.CurrentDirectory, file);
			if(File.Exists(fpath)) 
			{
				// System.IO.FileVersionInfo.GetVersionInfo Returns version information for a file. 
				FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(fpath);
				if (fileInfo != null) 
				{
					return fileInfo.FileVersion.ToString();
				} 
				else 
				{
					return "Cannot get version of file "+fpath;
				}
			}
			else 
			{
				return "Cannot find file: "+ fpath;
			} 
		}
	}
}
