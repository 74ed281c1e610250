/*
 * Reports and records errors as text lines. Print shows the exception in a message box, then
 * passes a message naming the calling method to LogError, which timestamps it, appends it to a
 * file and rotates that file past a size limit. The other writers put a raw line into a file,
 * either replacing or extending it. Every method catches its own failures and shows them in a
 * message box instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using ArmaAddonLogChecker.Properties;

namespace ArmaAddonLogChecker
{
	public static class DorvevanErrorClass
	{
		public static void Print(Exception ex, string MyFile)
		{
			try {
				// Create a new StackTrace.
				System.Diagnostics.StackTrace oStackTrace = new StackTrace(1);

				// Get the top stack frame
				StackFrame oStackFrame = oStackTrace.GetFrame(0);
				string Message = ex.Message;
				System.Windows.Forms.MessageBox.Show(Message, "Error!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);


				// StackTrace(1) skips Print's own frame, so frame 0 is the caller; a failure
				// passed in from MainForm.FilterResults is logged as "... in function
				// ArmaAddonLogChecker.MainForm.FilterResults".
				Message = Message + " in function " + oStackFrame.GetMethod().DeclaringType.FullName + "." + oStackFrame.GetMethod().Name;
				LogError(Message, MyFile);
				Message = null;
			} catch (Exception ex2) {
				System.Windows.Forms.MessageBox.Show(ex2.Message);
			}

		}

		public static void LogError(string msg, string MyFile)
		{
			try {
				DateTime timestamp = DateTime.Now;
				// Invariant format info keeps the stamp layout the same in every culture; four
				// spaces then separate it from the message.
				string logmessage = timestamp.ToString("dd-MM-yy HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
				logmessage = logmessage + "    " + msg;
				System.IO.StreamWriter sw;
				string oldLog = MyFile + ".old";
				// Rotation threshold in bytes: 10485760 = 10 × 1024 × 1024.
				long maxFileLength = 10485760L;
				//10MB
				if (!System.IO.File.Exists(MyFile)) {
					//startlog
					sw = System.IO.File.CreateText(MyFile);
					sw.WriteLine(logmessage);
					sw.Close();

				} else {
					FileInfo myFileInfo = new FileInfo(MyFile);
					// Past the limit the log is copied over any earlier .old file and then
					// deleted, so the AppendText below starts a fresh file and only one older
					// generation is kept.
					if (myFileInfo.Length > maxFileLength) {
						System.IO.File.Copy(MyFile, oldLog, true);
						System.IO.File.Delete(MyFile);

					}
					sw = System.IO.File.AppendText(MyFile);
					sw.WriteLine(logmessage);
					sw.Close();
				}
				logmessage = null;
				oldLog = null;
				MyFile = null;
			} catch (Exception logEx) {
				System.Windows.Forms.MessageBox.Show(logEx.Message + " in ErrorClass.");
			}
		}

		public static void LogToFileOverwrite(string msg, string MyFile)
		{
			try {
				string logmessage = msg;


				System.IO.StreamWriter sw;
				if (!System.IO.File.Exists(MyFile)) {
					//startlog
					sw = System.IO.File.CreateText(MyFile);
					sw.WriteLine(logmessage);
					sw.Close();

				} else {
					// After the delete and recreate, the file holds only this single line.
					System.IO.File.Delete(MyFile);
					sw = System.IO.File.CreateText(MyFile);
					sw.WriteLine(logmessage);
					sw.Close();
				}
				logmessage = null;
				MyFile = null;
			} catch (Exception logEx) {
				System.Windows.Forms.MessageBox.Show(logEx.Message + " in ErrorClass.");
			}
		}

		public static void LogToFileAppend(string msg, string MyFile)
		{
			try {
				string logmessage = msg;

				System.IO.StreamWriter sw;
				if (!System.IO.File.Exists(MyFile)) {
					//startlog
					sw = System.IO.File.CreateText(MyFile);
					sw.WriteLine(logmessage);
					sw.Close();

				} else {

					sw = System.IO.File.AppendText(MyFile);
					sw.WriteLine(logmessage);
					sw.Close();
				}
				logmessage = null;
				MyFile = null;
			} catch (Exception logEx) {
				System.Windows.Forms.MessageBox.Show(logEx.Message + " in ErrorClass.");
			}
		}

		/// <summary>
		/// The directory is created only when it is missing, and failures are shown rather than
		/// thrown.
		/// </summary>
		public static void CheckDirectory(string Directory)
		{
			try {
				if (!System.IO.Directory.Exists(Directory)) {
					System.IO.Directory.CreateDirectory(Directory);
				}
			} catch (Exception logEx) {
				System.Windows.Forms.MessageBox.Show(logEx.Message + " in ErrorClass.");
			}
		}
	}
}
