/*
 * Lets the user pick a file and writes its path into the given text box; cancelling leaves the box
 * unchanged, and Mask only preloads the file-name field.
 */
using System;
using System.Windows.Forms;
using ArmaAddonLogChecker.Properties;

namespace ArmaAddonLogChecker
{
	public static class DorvevanFileDialog
	{
		public static void Open(TextBox Result, string Mask, string Title)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Title = Title;
			ofd.FileName = Mask;
			if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				try {
					Result.Text = ofd.FileName;
				} catch (Exception ex) {
					DorvevanErrorClass.Print(ex, Settings.Default.LogFile);
				}
			}
		}
	}
}
