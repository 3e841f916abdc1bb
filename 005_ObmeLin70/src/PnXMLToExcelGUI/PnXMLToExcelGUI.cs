/*
 * Collects an input XML path and an output path on a form, checks them on each idle pass, and runs
 * PnXMLToExcel.exe from the application's own folder to convert one into the other. Text box edits
 * are copied into m_ipfName and m_opfName, which IdleUpdate validates to set the status label and
 * enable Convert. Convert launches the converter and shows its standard output. On exit code zero
 * it sets m_excelFileReady, so IdleUpdate enables the view button, which opens the output file in
 * Excel.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;

namespace PnXMLToExcelGUI
{

// Main class
public class CollectParams : System.Windows.Forms.Form
{
/// <summary>
/// Required designer variable.
/// </summary>
	private System.ComponentModel.IContainer components;
	private OpenFileDialog dlgPickFile;
	private System.Windows.Forms.TextBox txbIPF;
	private System.Windows.Forms.TextBox txbOPF;
	private System.Windows.Forms.Button butIPFBrowse;
	private System.Windows.Forms.Button butOPFBrowse;
	private System.Windows.Forms.Label lblIPF;
	private System.Windows.Forms.Label lblOPF;
	private System.Windows.Forms.Button butConvert;
	private System.Windows.Forms.Button butExit;
	private System.Windows.Forms.Label lblResults;
	private System.Windows.Forms.Button butViewExcelFile;

	// Members
	private String  m_ipfName;  // Input file text name
	private String  m_opfName;  // Output file text name
	/// <summary>
	/// While true, IdleUpdate skips validation so the converter's output stays in the label;
	/// Convert sets it, and only resetStateFlags clears it, through a Browse click or the next
	/// Convert.
	/// </summary>
	private Boolean m_converting;
	/// <summary>
	/// Set only after the converter exits with code zero; IdleUpdate copies it to the view button's
	/// Enabled state.
	/// </summary>
	private Boolean m_excelFileReady;

// -------------------------------------
// Constructor
// -------------------------------------
	public CollectParams ()
	{
	  InitializeComponent();
	  lblResults.Text = "Please select the input and output files.";
	  resetStateFlags();
	}


// -------------------------------------
// IdleUpdate(): Update applications controls
// -------------------------------------
	public void IdleUpdate()
	{
		if (!m_converting)
		{
		  lblResults.ForeColor = Color.Blue;
		  // The length test needs at least one character before the extension: "a.xml" (5 chars)
		  // fails, "ab.xml" (6) passes; the extension match ignores case.
		  bool okFileSelect =  (m_ipfName != null && m_ipfName.Length > 5 && m_ipfName.EndsWith(".xml", true, null));
		         // Directory.Exists rejects a folder whose name happens to end in .xml.
		         okFileSelect &= File.Exists(m_ipfName) && !Directory.Exists(m_ipfName);

		  bool okOutFileSelect = false;
		  bool okExtension = false;

		  if (!String.IsNullOrEmpty(m_opfName))
		  {
		    string outputDir = Path.GetDirectoryName(m_opfName);

		    // A bare name such as out.xml has an empty directory part and fails here, so the
		    // output path must name an existing folder.
		    okOutFileSelect = !String.IsNullOrEmpty(outputDir)
		                       && !Directory.Exists(m_opfName)
		                       &&  Directory.Exists(outputDir);

		    // Unlike the input check, this comparison is case-sensitive, so out.XML is rejected.
		    okExtension = Path.GetExtension(m_opfName) == ".xml";
		  }

		  bool okReady = okFileSelect && okOutFileSelect && okExtension;

		  String strMsg = "Ready to convert.";
		  if (!okReady)
		  {
		    strMsg =  "";
		    strMsg += okFileSelect ?   ""  : "Please enter a valid input file.\n";
		    // The extension message appears only when the output path itself is acceptable;
		    // otherwise the general output message is shown instead.
		    strMsg +=  okOutFileSelect ?  (okExtension ? "" : "Output file name must have .xml extension or else Excel will not open it properly.\n") :
		                                    "Please enter a valid output file.";
		  }

		  lblResults.Text = strMsg;
		  butConvert.Enabled = okReady;
		}

	 // Runs even while m_converting is true, so the view button follows m_excelFileReady at all
	 // times.
	 butViewExcelFile.Enabled = m_excelFileReady;
	}


// -------------------------------------
private void resetStateFlags()
// -------------------------------------
{
 m_converting = false;
 m_excelFileReady = false;
}


// -------------------------------------
private void butExit_Click(object sender, System.EventArgs e)
// -------------------------------------
{
 Application.Exit();
}

// -------------------------------------
private void butIPFBrowse_Click(object sender, System.EventArgs e)
// -------------------------------------
{
 // On Cancel pickFile returns an empty string, and this assignment clears any earlier path in the
 // box.
 txbIPF.Text = pickFile(txbIPF, "Pipenet XML file (*.xml)|*.xml", true);
 resetStateFlags();
}

// -------------------------------------
private void butOPFBrowse_Click(object sender, System.EventArgs e)
// -------------------------------------
{
 txbOPF.Text = pickFile(txbOPF, "Excel XML file (*.xml)|*.xml", false);
 resetStateFlags();
}

// -------------------------------------
private String pickFile(System.Windows.Forms.TextBox txb, String filter, bool strict)
// -------------------------------------
{
  string thisfile = "";
  dlgPickFile.Filter = filter;
  // True for the input so only existing files can be chosen; false for the output so a new file
  // name can be typed.
  dlgPickFile.CheckFileExists = strict;

  dlgPickFile.FileName = "";// clear previous value

  if (dlgPickFile.ShowDialog() == DialogResult.OK)
  {
    thisfile = dlgPickFile.FileName;
    txb.Text = thisfile;
  }
 
 return thisfile;
}

// -------------------------------------
private void butConvert_Click(object sender, System.EventArgs e)
// -------------------------------------
{
// No files selected
 string strMsg = "";
 string strSep = "";
 // When both boxes are empty, strSep puts the two messages on separate lines.
 if (txbIPF.Text.Length == 0) { strMsg = "Please specify an input file."; strSep = "\n";}
 if (txbOPF.Text.Length == 0) { strMsg += strSep + "Please specify an ouput file.";}
 if (strMsg.Length != 0)
 {
  lblResults.Text = strMsg;
  return ;
 } // End no files selected 

  resetStateFlags();
  // Set before the run so idle passes during DoEvents do not overwrite the status label.
  m_converting = true;

  try
  {
  // Run the PnXMLToExcel program
    Process ProcessObj = new Process();

    string  exeDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

    lblResults.ForeColor = Color.Blue;
    lblResults.Text = "Converting, please wait...";
    // Lets the label repaint before the UI thread blocks on the child process.
    Application.DoEvents();

    ProcessObj.StartInfo.FileName         = Path.Combine(exeDir, "PnXMLToExcel.exe");
    // Each path is quoted so names with spaces stay one argument.
    ProcessObj.StartInfo.Arguments        = "\"" +  m_ipfName + "\" \"" + m_opfName + "\"";
    ProcessObj.StartInfo.CreateNoWindow   = true;
    ProcessObj.StartInfo.WindowStyle      = ProcessWindowStyle.Hidden;
    // Must be false for standard output redirection to work.
    ProcessObj.StartInfo.UseShellExecute  = false;
    ProcessObj.StartInfo.RedirectStandardOutput = true;

    ProcessObj.Start();

    // Reading to end before WaitForExit keeps the child from blocking on a full output pipe.
    lblResults.Text = ProcessObj.StandardOutput.ReadToEnd();

    ProcessObj.WaitForExit();

    if (ProcessObj.ExitCode != 0)
    {
      lblResults.ForeColor = Color.Red;
    }
    else 
    {
      m_excelFileReady = true;
    }
  }
 catch (System.Exception ex)
 {
  lblResults.Text =  "ERROR: Executing PnXMLToExcel.exe\n" + ex.Message;
 }

} // End Convert button clicked


// -------------------------------------
private void butViewExcelFile_Click(object sender, System.EventArgs e)
// -------------------------------------
{
  try
  {
    // The COM object is used only to read its install Path, then quit and released before Excel is
    // started as a normal process.
    Microsoft.Office.Interop.Excel.Application appExcel = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
    string excelFilePath = appExcel.Path + @"\Excel.exe";
    appExcel.Quit();
    System.Runtime.InteropServices.Marshal.ReleaseComObject(appExcel);

    Process ProcessObj  = new Process();

    ProcessObj.StartInfo.FileName = excelFilePath;
    ProcessObj.StartInfo.Arguments       = "\"" + m_opfName + "\"";
    ProcessObj.StartInfo.CreateNoWindow  = false;
    ProcessObj.StartInfo.WindowStyle     = ProcessWindowStyle.Normal;

    ProcessObj.Start();
  }
  catch (System.Exception ex)
 {
  // Any failure, from COM creation or process start, is shown in the label and leaves the flags
  // unchanged.
  lblResults.Text =  "ERROR: opening " + m_opfName + "\n" + ex.Message;
 }

} // End View Excel file clicked


// -------------------------------------
private void txbOPF_TextChanged(object sender, System.EventArgs e)
// -------------------------------------
{
 // Keeps the field in step with typing as well as with Browse, since IdleUpdate and Convert read
 // the fields, not the box.
 m_opfName = txbOPF.Text;
}

// -------------------------------------
private void txbIPF_TextChanged(object sender, System.EventArgs e)
// -------------------------------------
{
 m_ipfName = txbIPF.Text;
}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollectParams));
            this.dlgPickFile = new System.Windows.Forms.OpenFileDialog();
            this.txbIPF = new System.Windows.Forms.TextBox();
            this.txbOPF = new System.Windows.Forms.TextBox();
            this.butIPFBrowse = new System.Windows.Forms.Button();
            this.butOPFBrowse = new System.Windows.Forms.Button();
            this.lblIPF = new System.Windows.Forms.Label();
            this.lblOPF = new System.Windows.Forms.Label();
            this.butConvert = new System.Windows.Forms.Button();
            this.butExit = new System.Windows.Forms.Button();
            this.lblResults = new System.Windows.Forms.Label();
            this.butViewExcelFile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dlgPickFile
            // 
            this.dlgPickFile.Title = "Please choose a file";
            // 
            // txbIPF
            // 
            this.txbIPF.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbIPF.Location = new System.Drawing.Point(128, 8);
            this.txbIPF.Name = "txbIPF";
            this.txbIPF.Size = new System.Drawing.Size(414, 20);
            this.txbIPF.TabIndex = 0;
            this.txbIPF.TextChanged += new System.EventHandler(this.txbIPF_TextChanged);
            // 
            // txbOPF
            // 
            this.txbOPF.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbOPF.Location = new System.Drawing.Point(128, 44);
            this.txbOPF.Name = "txbOPF";
            this.txbOPF.Size = new System.Drawing.Size(414, 20);
            this.txbOPF.TabIndex = 1;
            this.txbOPF.TextChanged += new System.EventHandler(this.txbOPF_TextChanged);
            // 
            // butIPFBrowse
            // 
            this.butIPFBrowse.Location = new System.Drawing.Point(548, 7);
            this.butIPFBrowse.Name = "butIPFBrowse";
            this.butIPFBrowse.Size = new System.Drawing.Size(28, 23);
            this.butIPFBrowse.TabIndex = 2;
            this.butIPFBrowse.Text = "...";
            this.butIPFBrowse.UseVisualStyleBackColor = true;
            this.butIPFBrowse.Click += new System.EventHandler(this.butIPFBrowse_Click);
            // 
            // butOPFBrowse
            // 
            this.butOPFBrowse.Location = new System.Drawing.Point(548, 41);
            this.butOPFBrowse.Name = "butOPFBrowse";
            this.butOPFBrowse.Size = new System.Drawing.Size(28, 23);
            this.butOPFBrowse.TabIndex = 3;
            this.butOPFBrowse.Text = "...";
            this.butOPFBrowse.UseVisualStyleBackColor = true;
            this.butOPFBrowse.Click += new System.EventHandler(this.butOPFBrowse_Click);
            // 
            // lblIPF
            // 
            this.lblIPF.AutoSize = true;
            this.lblIPF.Location = new System.Drawing.Point(12, 11);
            this.lblIPF.Name = "lblIPF";
            this.lblIPF.Size = new System.Drawing.Size(106, 13);
            this.lblIPF.TabIndex = 4;
            this.lblIPF.Text = "Enter input file name ";
            // 
            // lblOPF
            // 
            this.lblOPF.AutoSize = true;
            this.lblOPF.Location = new System.Drawing.Point(12, 47);
            this.lblOPF.Name = "lblOPF";
            this.lblOPF.Size = new System.Drawing.Size(113, 13);
            this.lblOPF.TabIndex = 4;
            this.lblOPF.Text = "Enter output file name ";
            // 
            // butConvert
            // 
            this.butConvert.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butConvert.Location = new System.Drawing.Point(12, 205);
            this.butConvert.Name = "butConvert";
            this.butConvert.Size = new System.Drawing.Size(165, 35);
            this.butConvert.TabIndex = 5;
            this.butConvert.Text = "Convert";
            this.butConvert.UseVisualStyleBackColor = true;
            this.butConvert.Click += new System.EventHandler(this.butConvert_Click);
            // 
            // butExit
            // 
            this.butExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butExit.Location = new System.Drawing.Point(497, 205);
            this.butExit.Name = "butExit";
            this.butExit.Size = new System.Drawing.Size(75, 35);
            this.butExit.TabIndex = 5;
            this.butExit.Text = "Exit";
            this.butExit.UseVisualStyleBackColor = true;
            this.butExit.Click += new System.EventHandler(this.butExit_Click);
            // 
            // lblResults
            // 
            this.lblResults.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblResults.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblResults.ForeColor = System.Drawing.Color.Blue;
            this.lblResults.Location = new System.Drawing.Point(12, 81);
            this.lblResults.Name = "lblResults";
            this.lblResults.Padding = new System.Windows.Forms.Padding(6);
            this.lblResults.Size = new System.Drawing.Size(561, 114);
            this.lblResults.TabIndex = 6;
            this.lblResults.Text = "lblResults";
            // 
            // butViewExcelFile
            // 
            this.butViewExcelFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butViewExcelFile.Location = new System.Drawing.Point(239, 205);
            this.butViewExcelFile.Name = "butViewExcelFile";
            this.butViewExcelFile.Size = new System.Drawing.Size(196, 35);
            this.butViewExcelFile.TabIndex = 5;
            this.butViewExcelFile.Text = "View converted Excel file";
            this.butViewExcelFile.UseVisualStyleBackColor = true;
            this.butViewExcelFile.Click += new System.EventHandler(this.butViewExcelFile_Click);
            // 
            // CollectParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(588, 249);
            this.Controls.Add(this.lblResults);
            this.Controls.Add(this.butExit);
            this.Controls.Add(this.butViewExcelFile);
            this.Controls.Add(this.butConvert);
            this.Controls.Add(this.lblOPF);
            this.Controls.Add(this.lblIPF);
            this.Controls.Add(this.butOPFBrowse);
            this.Controls.Add(this.butIPFBrowse);
            this.Controls.Add(this.txbOPF);
            this.Controls.Add(this.txbIPF);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CollectParams";
            this.Text = "PIPENET XML file to Excel xml";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion // Windows Form Designer generated code

} // End class CollectParams

} // End namespace 
