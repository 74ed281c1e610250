/*
 * Main window that loads a chosen log into a grid of distinct lines sorted by count and narrows
 * the grid as the user types a filter. The path box starts from the saved last path or from a
 * default under the local application data folder, and each later edit is saved back to settings.
 * Loading replaces the shared Results view; filtering then changes that view's sort and row filter
 * in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ArmaAddonLogChecker.Properties;

namespace ArmaAddonLogChecker
{
	public class MainForm : System.Windows.Forms.Form
	{

		#region "Controls"
		private System.Windows.Forms.TextBox txtArmaRPT;
		private System.Windows.Forms.Button btnLoadArmaRPT;
		private System.Windows.Forms.DataGridView dgvResults;
		private System.Windows.Forms.TextBox txtFilterLog;
		private System.Windows.Forms.Label lblLogFile;
		private System.Windows.Forms.Label lblFilter;
		private System.Windows.Forms.Label lblFilterExplanation;
		#endregion

		#region "Dataset"
		/// <summary>
		/// This view starts with no table, so FilterResults returns early until the first load.
		/// </summary>
		private System.Data.DataView Results = new System.Data.DataView();
		#endregion
		private System.Windows.Forms.DataGridViewCheckBoxColumn Sel;
		private System.Windows.Forms.DataGridViewTextBoxColumn LineNumber;
		private System.Windows.Forms.DataGridViewTextBoxColumn Line;
		private System.Windows.Forms.DataGridViewTextBoxColumn Cnt;
		private System.Windows.Forms.SplitContainer splitMain;
		private System.Windows.Forms.Button btnBrowseLogfile;
		private System.ComponentModel.IContainer components = null;
		#region Code

		public MainForm()
		{
			InitializeComponent();
		}

		#endregion

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			if (Settings.Default.LastLogFile == "") {
				this.txtArmaRPT.Text = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Arma\arma.RPT";
			} else {
				this.txtArmaRPT.Text = Settings.Default.LastLogFile;
			}
			// Subscribing after the initial text is set keeps the startup fill from re-saving the
			// setting.
			this.txtArmaRPT.TextChanged += this.txtArmaRPT_TextChanged;
		}

		private void btnLoadArmaRPT_Click(object sender, System.EventArgs e)
		{
			try {
				LogFileToDataSet ReadFiles = new LogFileToDataSet(this.txtArmaRPT.Text);
				Results = new DataView(ReadFiles.ReadTextToDataTable());
				dgvResults.DataSource = Results;
				// Most frequent lines come first; FilterResults reapplies the same sort.
				Results.Sort = " Cnt DESC";

			} catch (Exception ex) {
				DorvevanErrorClass.Print(ex, Settings.Default.LogFile);
			}
		}

		private void FilterResults(string Filter)
		{
			try {
				if (Results.Table == null)
					return;
				Results.Sort = " Cnt DESC";

				if (Filter.Trim() != "") {
					string Newfilter = SplitFilterString(Filter);
					Results.RowFilter = Newfilter;
				} else {
					//no filter used
					Results.RowFilter = "";
				}
			} catch (Exception ex) {
				DorvevanErrorClass.Print(ex, Settings.Default.LogFile);
			}
		}

		private string SplitFilterString(string Filter)
		{
			//Split on ";"
			char[] ch = new char[1];
			ch[0] = ';';

			string retVal = "";

			string[] SplittedFilter = Filter.Split(ch);
			foreach (string searchfor in SplittedFilter) {
				if (searchfor.Trim() != "") {
					// Terms keep their surrounding spaces. "error;warn" builds " Line like
					// '%error%' or  Line like '%warn%' or " before trimming.
					retVal = retVal + " Line like '%" + EscapeLikeValue(searchfor) + "%' or ";
				}
			}
			// This drops the leading space and the final "or ", leaving one trailing space. With
			// no non-blank terms retVal stays empty, which clears the filter.
			if (retVal.Length > 5)
				retVal = retVal.Substring(1, retVal.Length - 4);

			return retVal;
		}

		private static string EscapeLikeValue(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value) {
				// Wildcard and bracket characters are bracketed so they match literally, and
				// quotes are doubled to stay inside the quoted pattern, so "50%" becomes "50[%]".
				if (c == '[' || c == ']' || c == '*' || c == '%') {
					sb.Append('[').Append(c).Append(']');
				} else if (c == '\'') {
					sb.Append("''");
				} else {
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		private void txtFilterLog_TextChanged(object sender, System.EventArgs e)
		{
			FilterResults(txtFilterLog.Text);
		}

		private void btnBrowseLogfile_Click(object sender, System.EventArgs e)
		{
			DorvevanFileDialog.Open(txtArmaRPT, "*.*", "Please browse to your logfile.");
		}

		private void txtArmaRPT_TextChanged(object sender, System.EventArgs e)
		{
			// Each keystroke in the path box saves the setting immediately.
			Settings.Default.LastLogFile = this.txtArmaRPT.Text;
			Settings.Default.Save();
			Settings.Default.Reload();

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtArmaRPT = new System.Windows.Forms.TextBox();
			this.btnLoadArmaRPT = new System.Windows.Forms.Button();
			this.dgvResults = new System.Windows.Forms.DataGridView();
			this.Sel = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.LineNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Line = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Cnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.txtFilterLog = new System.Windows.Forms.TextBox();
			this.lblLogFile = new System.Windows.Forms.Label();
			this.lblFilter = new System.Windows.Forms.Label();
			this.lblFilterExplanation = new System.Windows.Forms.Label();
			this.splitMain = new System.Windows.Forms.SplitContainer();
			this.btnBrowseLogfile = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgvResults)).BeginInit();
			this.splitMain.Panel1.SuspendLayout();
			this.splitMain.Panel2.SuspendLayout();
			this.splitMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtArmaRPT
			// 
			this.txtArmaRPT.Location = new System.Drawing.Point(114, 5);
			this.txtArmaRPT.Name = "txtArmaRPT";
			this.txtArmaRPT.Size = new System.Drawing.Size(548, 20);
			this.txtArmaRPT.TabIndex = 0;
			this.txtArmaRPT.Text = "c:\\Arma";
			// 
			// btnLoadArmaRPT
			// 
			this.btnLoadArmaRPT.Location = new System.Drawing.Point(668, 83);
			this.btnLoadArmaRPT.Name = "btnLoadArmaRPT";
			this.btnLoadArmaRPT.Size = new System.Drawing.Size(75, 23);
			this.btnLoadArmaRPT.TabIndex = 1;
			this.btnLoadArmaRPT.Text = "Load logfile";
			this.btnLoadArmaRPT.UseVisualStyleBackColor = true;
			this.btnLoadArmaRPT.Click += new System.EventHandler(this.btnLoadArmaRPT_Click);
			// 
			// dgvResults
			// 
			this.dgvResults.AllowUserToAddRows = false;
			this.dgvResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.Sel,
				this.LineNumber,
				this.Line,
				this.Cnt});
			this.dgvResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvResults.Location = new System.Drawing.Point(0, 0);
			this.dgvResults.Name = "dgvResults";
			this.dgvResults.Size = new System.Drawing.Size(746, 337);
			this.dgvResults.TabIndex = 2;
			this.dgvResults.TabStop = false;
			// 
			// Sel
			// 
			this.Sel.DataPropertyName = "Sel";
			this.Sel.HeaderText = "Sel";
			this.Sel.Name = "Sel";
			this.Sel.Width = 30;
			// 
			// LineNumber
			// 
			this.LineNumber.DataPropertyName = "LineNumber";
			this.LineNumber.HeaderText = "LineNumber";
			this.LineNumber.Name = "LineNumber";
			this.LineNumber.ReadOnly = true;
			// 
			// Line
			// 
			this.Line.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Line.DataPropertyName = "Line";
			this.Line.HeaderText = "Line";
			this.Line.Name = "Line";
			this.Line.ReadOnly = true;
			// 
			// Cnt
			// 
			this.Cnt.DataPropertyName = "Cnt";
			this.Cnt.HeaderText = "Count";
			this.Cnt.Name = "Cnt";
			this.Cnt.ReadOnly = true;
			this.Cnt.Width = 50;
			// 
			// txtFilterLog
			// 
			this.txtFilterLog.Location = new System.Drawing.Point(114, 27);
			this.txtFilterLog.Name = "txtFilterLog";
			this.txtFilterLog.Size = new System.Drawing.Size(629, 20);
			this.txtFilterLog.TabIndex = 3;
			this.txtFilterLog.TextChanged += new System.EventHandler(this.txtFilterLog_TextChanged);
			// 
			// lblLogFile
			// 
			this.lblLogFile.AutoSize = true;
			this.lblLogFile.Location = new System.Drawing.Point(5, 8);
			this.lblLogFile.Name = "lblLogFile";
			this.lblLogFile.Size = new System.Drawing.Size(71, 13);
			this.lblLogFile.TabIndex = 4;
			this.lblLogFile.Text = "Arma.rpt Path";
			// 
			// lblFilter
			// 
			this.lblFilter.AutoSize = true;
			this.lblFilter.Location = new System.Drawing.Point(8, 30);
			this.lblFilter.Name = "lblFilter";
			this.lblFilter.Size = new System.Drawing.Size(29, 13);
			this.lblFilter.TabIndex = 5;
			this.lblFilter.Text = "Filter";
			// 
			// lblFilterExplanation
			// 
			this.lblFilterExplanation.AutoSize = true;
			this.lblFilterExplanation.Location = new System.Drawing.Point(121, 55);
			this.lblFilterExplanation.Name = "lblFilterExplanation";
			this.lblFilterExplanation.Size = new System.Drawing.Size(397, 13);
			this.lblFilterExplanation.TabIndex = 6;
			this.lblFilterExplanation.Text = "You can filter on multiple words by using \";\" as separator. e.g. error;warning;missing";
			// 
			// splitMain
			// 
			this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitMain.IsSplitterFixed = true;
			this.splitMain.Location = new System.Drawing.Point(0, 0);
			this.splitMain.Name = "splitMain";
			this.splitMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitMain.Panel1
			// 
			this.splitMain.Panel1.Controls.Add(this.btnBrowseLogfile);
			this.splitMain.Panel1.Controls.Add(this.btnLoadArmaRPT);
			this.splitMain.Panel1.Controls.Add(this.lblFilterExplanation);
			this.splitMain.Panel1.Controls.Add(this.txtArmaRPT);
			this.splitMain.Panel1.Controls.Add(this.lblFilter);
			this.splitMain.Panel1.Controls.Add(this.txtFilterLog);
			this.splitMain.Panel1.Controls.Add(this.lblLogFile);
			// 
			// splitMain.Panel2
			// 
			this.splitMain.Panel2.Controls.Add(this.dgvResults);
			this.splitMain.Size = new System.Drawing.Size(746, 450);
			this.splitMain.SplitterDistance = 109;
			this.splitMain.TabIndex = 7;
			// 
			// btnBrowseLogfile
			// 
			this.btnBrowseLogfile.Location = new System.Drawing.Point(668, 3);
			this.btnBrowseLogfile.Name = "btnBrowseLogfile";
			this.btnBrowseLogfile.Size = new System.Drawing.Size(75, 23);
			this.btnBrowseLogfile.TabIndex = 7;
			this.btnBrowseLogfile.Text = "Browse";
			this.btnBrowseLogfile.UseVisualStyleBackColor = true;
			this.btnBrowseLogfile.Click += new System.EventHandler(this.btnBrowseLogfile_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(746, 450);
			this.Controls.Add(this.splitMain);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dorvevan Arma Log Parser";
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgvResults)).EndInit();
			this.splitMain.Panel1.ResumeLayout(false);
			this.splitMain.Panel1.PerformLayout();
			this.splitMain.Panel2.ResumeLayout(false);
			this.splitMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
