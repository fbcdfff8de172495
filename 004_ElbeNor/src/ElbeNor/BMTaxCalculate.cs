/*
 * Program entry: loads a native library found relative to the application's base directory, sets
 * the current thread to an en-US culture with "." as decimal separator, no group separator and two
 * decimals, initializes the tax engine's messages, then runs the Cocoa application loop. Setup and
 * the application loop each have their own try block, so a setup failure is written to a
 * timestamped file in the Personal folder and startup still goes on.
 */
using System;
using System.Diagnostics;
using System.IO;
using ZenleRex.TaxEngine2014;
using MonoMac.Foundation;
using MonoMac.AppKit;
using MonoMac.ObjCRuntime;

namespace ElbeNor
{
	class BMTaxCalculate
	{
		public BMTaxCalculate ()
		{
		}
		
		// This is the main entry point of the application.
		static void Main(string[] args)
		{
			DirectoryInfo solutionDirectory = Directory.GetParent(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).ToString());
			string fileName = solutionDirectory + @"/DesktopTax/TaxFormLibrary/BarCodeLibrary.dll";
			
			// Mode 0 is passed and the returned handle is not kept.
			Dlfcn.dlopen(fileName, 0);
		
			try
			{
			
			System.Globalization.NumberFormatInfo numberInfo = new System.Globalization.NumberFormatInfo();
			numberInfo.NumberDecimalSeparator = ".";
			numberInfo.NumberGroupSeparator = String.Empty;
			numberInfo.NumberDecimalDigits = 2;
			System.Globalization.CultureInfo usaCultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("en-us");
			usaCultureInfo.NumberFormat = numberInfo;
			System.Threading.Thread.CurrentThread.CurrentUICulture = usaCultureInfo;
			// Only the current thread gets this culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = usaCultureInfo;
			TaxEngineNLS.InitAllMessages();
			
			}
			catch (Exception ex)
			{
				string log = ex.Message + "\n";
				log +=  ex.StackTrace;
				DateTime dateCatch = DateTime.Now;
				// Parts are not zero-padded, so day 5 at 9:07:03 gives "Exception5973.txt";
				// CreateText overwrites any file already named that.
				String nameOfFile = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "Exception" + dateCatch.Day.ToString()
					 + dateCatch.Hour.ToString()+dateCatch.Minute.ToString()+dateCatch.Second.ToString()+".txt";
				StreamWriter LogCatch = File.CreateText(nameOfFile);                                                               
				LogCatch.Write(log);
				LogCatch.Close();
			}
			
			
			
			try
			{
				
			NSApplication.Init();
			// Blocks while the event loop runs.
			NSApplication.Main(args); 
			}	
			catch (Exception ex)
			{
				string log = ex.Message + "\n";
				log +=  ex.StackTrace;
				DateTime dateCatch = DateTime.Now;
				String nameOfFile = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "Exception" + dateCatch.Day.ToString()
					 + dateCatch.Hour.ToString()+dateCatch.Minute.ToString()+dateCatch.Second.ToString()+".txt";
				StreamWriter LogCatch = File.CreateText(nameOfFile);                                                               
				LogCatch.Write(log);
				LogCatch.Close();
			}
		}	
	}
}
