using System;
using System.Collections;
using System.IO;

namespace ArmaAddonLogChecker
{
	class AddonsList
	{

		public ArrayList FileList = new ArrayList();

		/// <summary>
		/// Collects the matching files in every subdirectory below sDir, not in sDir itself. Any
		/// exception stops the search at that level, and whatever was found so far is kept.
		/// </summary>
		public void SearchInDir(string sDir, string searchstring)
		{
			try {
				string[] files = Directory.GetDirectories(sDir);
				foreach (string file in files) {
					var path = file;
					DirectoryInfo d = new DirectoryInfo(path);
					FileInfo[] files1 = d.GetFiles(searchstring);
					foreach (FileInfo file1 in files1) {
						this.FileList.Add(file1.FullName);
					}
					SearchInDir(path, searchstring);
				}
			} catch (Exception ex) {
				ex.Message.ToString();
			}
		}
	}
}
