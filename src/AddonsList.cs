/*
 * Collects the full paths of files matching a wildcard pattern by walking a directory tree
 * recursively and appending each path to the shared FileList.
 */
using System;
using System.Collections;
using System.IO;

namespace ArmaAddonLogChecker
{
	class AddonsList
	{

		public ArrayList FileList = new ArrayList();

		/// <summary>
		/// Only files inside subdirectories, at any depth, are collected, not those directly in
		/// sDir; an exception ends the loop at that level only, and paths already added are kept.
		/// </summary>
		public void SearchInDir(string sDir, string searchstring)
		{
			try {
				string[] directories = Directory.GetDirectories(sDir);
				foreach (string directory in directories) {
					DirectoryInfo d = new DirectoryInfo(directory);
					FileInfo[] files = d.GetFiles(searchstring);
					foreach (FileInfo file in files) {
						this.FileList.Add(file.FullName);
					}
					SearchInDir(directory, searchstring);
				}
			} catch (Exception ex) {
				ex.Message.ToString();
			}
		}
	}
}
