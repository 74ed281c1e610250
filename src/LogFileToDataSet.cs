/*
 * Turns a text log into a table of distinct lines and how often each occurred, skipping blank,
 * header and separator lines. ReadTextToDataTable builds the four-column schema, reads the file
 * line by line and passes each kept line to FindOrAddRow, which merges repeats. On a read error
 * the message is shown and logged, and the rows gathered so far are returned.
 */
using System;
using System.Data;

namespace ArmaAddonLogChecker
{
	class LogFileToDataSet
	{
		string FileName;

		public LogFileToDataSet(string FileName)
		{
			this.FileName = FileName;
		}

		public DataTable ReadTextToDataTable()
		{
			DataTable Table = new System.Data.DataTable();
			DataColumn ColSel = new DataColumn();
			ColSel.DataType = System.Type.GetType("System.Boolean");
			ColSel.ColumnName = "Sel";
			DataColumn colLogLine = new DataColumn();
			colLogLine.DataType = System.Type.GetType("System.String");
			colLogLine.ColumnName = "Line";
			DataColumn colCount = new DataColumn();
			colCount.DataType = System.Type.GetType("System.Int32");
			colCount.ColumnName = "Cnt";
			DataColumn colLineNr = new DataColumn();
			colLineNr.DataType = System.Type.GetType("System.Int32");
			colLineNr.ColumnName = "LineNumber";

			Table.Columns.Add(ColSel);
			Table.Columns.Add(colLogLine);
			Table.Columns.Add(colCount);
			Table.Columns.Add(colLineNr);

			System.IO.StreamReader MyFile = null;
			try {
				MyFile = System.IO.File.OpenText(FileName);
				string line = null;
				uint LineNumber = 1;
				while ((line = MyFile.ReadLine()) != null) {
					// The lowercase markers match case-insensitively, but "==" matches literally;
					// LineNumber still advances on skipped lines, so it stays equal to the line's
					// position in the file.
					if (!(line.Trim() == string.Empty || line.Trim().Contains("==") || line.Trim().ToLower().Contains("arma.exe") || line.Trim().ToLower().Contains("exe version:") || line.Trim().ToLower().Contains("---------------------"))) {
						Table = FindOrAddRow(Table, line, (int)LineNumber);
					}
					LineNumber++;
				}
				MyFile.Close();
				return Table;

			} catch (Exception ex) {
				if (MyFile != null)
					MyFile.Close();
				DorvevanErrorClass.Print(ex, Properties.Settings.Default.LogFile);
				return Table;
			}
		}

		private DataTable FindOrAddRow(DataTable Table, string Text, int LineNumber)
		{
			bool Found = false;
			DataRow Row;
			foreach (DataRow ExistingRow in Table.Rows) {
				// The match is exact and case-sensitive and found by a linear scan; a line seen
				// three times ends with Cnt 3 and the LineNumber of its third occurrence.
				if ((string)ExistingRow["Line"] == Text) {
					ExistingRow["Sel"] = false;
					ExistingRow["Cnt"] = (Int32)ExistingRow["Cnt"] + 1;
					ExistingRow["LineNumber"] = LineNumber;
					Found = true;
					break;
				}
			}
			if (!Found) {
				Row = Table.NewRow();
				Row["Sel"] = false;
				Row["Line"] = Text;
				Row["Cnt"] = 1;
				Row["LineNumber"] = LineNumber;
				Table.Rows.Add(Row);
			}
			return Table;
		}
	}
}
