/*
 * Walks the user through turning an exported Song List text file into an M3U playlist, across the
 * pages welcome, open file, progress, save and finish. Leaving the open-file page checks that the
 * file exists and builds the `convertor` field that the later pages share. Showing the progress
 * page runs the conversion on a pool thread. Its events and completion callback are posted back to
 * the form's thread, where success enables Next and failure steps back. Leaving the save page
 * writes the output. Throughout, text boxes and dialogs switch `NextEnabled` so the user can only
 * advance with a path filled in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Gui.Wizard;

namespace Convertor.UI
{
	/// <summary>
	/// Runs a conversion in the background.
	/// </summary>
	public delegate void AsyncConversionDelegate();

	/// <summary>
	/// Also holds the application entry point, so running the program opens this form.
	/// </summary>
	public class WizardForm : System.Windows.Forms.Form
	{
		private Gui.Wizard.Wizard wizard1;
		private Gui.Wizard.WizardPage progressPage;
		private Gui.Wizard.InfoContainer infoContainer1;
		private Gui.Wizard.WizardPage savePage;
		private Gui.Wizard.Header header2;
		private System.Windows.Forms.Label progressLabel;
		private Gui.Wizard.WizardPage finishPage;
		private Gui.Wizard.Header header3;
		private System.Windows.Forms.Label saveLabel;
		private System.Windows.Forms.TextBox saveTextBox;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Label nextLabel3;
		private Gui.Wizard.InfoPage successInfo;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.ProgressBar progressBar;
		private Gui.Wizard.WizardPage welcomePage;
		private Gui.Wizard.WizardPage openFilePage;
		private Gui.Wizard.Header header1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label browseLabel;
		private System.Windows.Forms.TextBox browseTextBox;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.Label nextLabel1;
		private System.Windows.Forms.RichTextBox welcomeText;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label progNextLbl;
		/// <summary>
		/// Created each time the open-file page is left with an existing file, then used by the
		/// progress and save pages; null before that.
		/// </summary>
		private TabSepConvertor convertor;
		/// <summary>
		/// Default name for the save dialog; empty until an input file has been chosen.
		/// </summary>
		private string suggestedOutfile = "";

		public WizardForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardForm));
			this.wizard1 = new Gui.Wizard.Wizard();
			this.savePage = new Gui.Wizard.WizardPage();
			this.nextLabel3 = new System.Windows.Forms.Label();
			this.saveButton = new System.Windows.Forms.Button();
			this.saveTextBox = new System.Windows.Forms.TextBox();
			this.saveLabel = new System.Windows.Forms.Label();
			this.header3 = new Gui.Wizard.Header();
			this.progressPage = new Gui.Wizard.WizardPage();
			this.progNextLbl = new System.Windows.Forms.Label();
			this.progressLabel = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.header2 = new Gui.Wizard.Header();
			this.finishPage = new Gui.Wizard.WizardPage();
			this.successInfo = new Gui.Wizard.InfoPage();
			this.openFilePage = new Gui.Wizard.WizardPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.nextLabel1 = new System.Windows.Forms.Label();
			this.browseButton = new System.Windows.Forms.Button();
			this.browseTextBox = new System.Windows.Forms.TextBox();
			this.browseLabel = new System.Windows.Forms.Label();
			this.header1 = new Gui.Wizard.Header();
			this.welcomePage = new Gui.Wizard.WizardPage();
			this.infoContainer1 = new Gui.Wizard.InfoContainer();
			this.welcomeText = new System.Windows.Forms.RichTextBox();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.wizard1.SuspendLayout();
			this.savePage.SuspendLayout();
			this.progressPage.SuspendLayout();
			this.finishPage.SuspendLayout();
			this.openFilePage.SuspendLayout();
			this.panel1.SuspendLayout();
			this.welcomePage.SuspendLayout();
			this.infoContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard1
			// 
			this.wizard1.Controls.Add(this.welcomePage);
			this.wizard1.Controls.Add(this.finishPage);
			this.wizard1.Controls.Add(this.openFilePage);
			this.wizard1.Controls.Add(this.savePage);
			this.wizard1.Controls.Add(this.progressPage);
			this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.wizard1.Location = new System.Drawing.Point(0, 0);
			this.wizard1.Name = "wizard1";
			this.wizard1.Pages.AddRange(new Gui.Wizard.WizardPage[] {
																		this.welcomePage,
																		this.openFilePage,
																		this.progressPage,
																		this.savePage,
																		this.finishPage});
			this.wizard1.Size = new System.Drawing.Size(514, 333);
			this.wizard1.TabIndex = 0;
			this.wizard1.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.wizard1_CloseFromCancel);
			// 
			// savePage
			// 
			this.savePage.Controls.Add(this.nextLabel3);
			this.savePage.Controls.Add(this.saveButton);
			this.savePage.Controls.Add(this.saveTextBox);
			this.savePage.Controls.Add(this.saveLabel);
			this.savePage.Controls.Add(this.header3);
			this.savePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.savePage.IsFinishPage = false;
			this.savePage.Location = new System.Drawing.Point(0, 0);
			this.savePage.Name = "savePage";
			this.savePage.Size = new System.Drawing.Size(514, 285);
			this.savePage.TabIndex = 3;
			this.savePage.ShowFromBack += new System.EventHandler(this.savePage_ShowFromBack);
			this.savePage.CloseFromNext += new Gui.Wizard.PageEventHandler(this.savePage_CloseFromNext);
			this.savePage.ShowFromNext += new System.EventHandler(this.savePage_ShowFromNext);
			// 
			// nextLabel3
			// 
			this.nextLabel3.Location = new System.Drawing.Point(8, 152);
			this.nextLabel3.Name = "nextLabel3";
			this.nextLabel3.Size = new System.Drawing.Size(160, 16);
			this.nextLabel3.TabIndex = 4;
			this.nextLabel3.Text = "Click Next to continue.";
			// 
			// saveButton
			// 
			this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.saveButton.Location = new System.Drawing.Point(272, 96);
			this.saveButton.Name = "saveButton";
			this.saveButton.TabIndex = 3;
			this.saveButton.Text = "Browse...";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// saveTextBox
			// 
			this.saveTextBox.Location = new System.Drawing.Point(8, 96);
			this.saveTextBox.Name = "saveTextBox";
			this.saveTextBox.Size = new System.Drawing.Size(256, 21);
			this.saveTextBox.TabIndex = 2;
			this.saveTextBox.Text = "";
			this.saveTextBox.TextChanged += new System.EventHandler(this.saveTextBox_TextChanged);
			// 
			// saveLabel
			// 
			this.saveLabel.Location = new System.Drawing.Point(8, 80);
			this.saveLabel.Name = "saveLabel";
			this.saveLabel.Size = new System.Drawing.Size(232, 16);
			this.saveLabel.TabIndex = 1;
			this.saveLabel.Text = "Where do you want to save the M3U file to?";
			// 
			// header3
			// 
			this.header3.BackColor = System.Drawing.SystemColors.Control;
			this.header3.CausesValidation = false;
			this.header3.Description = "The Song List has been successfully converted.";
			this.header3.Dock = System.Windows.Forms.DockStyle.Top;
			this.header3.Image = ((System.Drawing.Image)(resources.GetObject("header3.Image")));
			this.header3.Location = new System.Drawing.Point(0, 0);
			this.header3.Name = "header3";
			this.header3.Size = new System.Drawing.Size(514, 64);
			this.header3.TabIndex = 0;
			this.header3.Title = "Save M3U File";
			// 
			// progressPage
			// 
			this.progressPage.Controls.Add(this.progNextLbl);
			this.progressPage.Controls.Add(this.progressLabel);
			this.progressPage.Controls.Add(this.progressBar);
			this.progressPage.Controls.Add(this.header2);
			this.progressPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressPage.IsFinishPage = false;
			this.progressPage.Location = new System.Drawing.Point(0, 0);
			this.progressPage.Name = "progressPage";
			this.progressPage.Size = new System.Drawing.Size(514, 285);
			this.progressPage.TabIndex = 2;
			this.progressPage.ShowFromNext += new System.EventHandler(this.progressPage_ShowFromNext);
			// 
			// progNextLbl
			// 
			this.progNextLbl.Location = new System.Drawing.Point(8, 152);
			this.progNextLbl.Name = "progNextLbl";
			this.progNextLbl.Size = new System.Drawing.Size(120, 16);
			this.progNextLbl.TabIndex = 3;
			this.progNextLbl.Text = "Click Next to continue.";
			// 
			// progressLabel
			// 
			this.progressLabel.Location = new System.Drawing.Point(8, 80);
			this.progressLabel.Name = "progressLabel";
			this.progressLabel.Size = new System.Drawing.Size(152, 23);
			this.progressLabel.TabIndex = 2;
			this.progressLabel.Text = "Converting Song List to M3U:";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(16, 104);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(480, 23);
			this.progressBar.TabIndex = 1;
			// 
			// header2
			// 
			this.header2.BackColor = System.Drawing.SystemColors.Control;
			this.header2.CausesValidation = false;
			this.header2.Description = "This may take some time for large Song Lists.";
			this.header2.Dock = System.Windows.Forms.DockStyle.Top;
			this.header2.Image = ((System.Drawing.Image)(resources.GetObject("header2.Image")));
			this.header2.Location = new System.Drawing.Point(0, 0);
			this.header2.Name = "header2";
			this.header2.Size = new System.Drawing.Size(514, 64);
			this.header2.TabIndex = 0;
			this.header2.Title = "Converting Song List";
			// 
			// finishPage
			// 
			this.finishPage.Controls.Add(this.successInfo);
			this.finishPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.finishPage.IsFinishPage = true;
			this.finishPage.Location = new System.Drawing.Point(0, 0);
			this.finishPage.Name = "finishPage";
			this.finishPage.Size = new System.Drawing.Size(514, 285);
			this.finishPage.TabIndex = 4;
			// 
			// successInfo
			// 
			this.successInfo.BackColor = System.Drawing.Color.White;
			this.successInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.successInfo.Image = ((System.Drawing.Image)(resources.GetObject("successInfo.Image")));
			this.successInfo.Location = new System.Drawing.Point(0, 0);
			this.successInfo.Name = "successInfo";
			this.successInfo.PageText = "To close this wizard, click Finish.";
			this.successInfo.PageTitle = "Song List to M3U conversion completed";
			this.successInfo.Size = new System.Drawing.Size(514, 285);
			this.successInfo.TabIndex = 0;
			// 
			// openFilePage
			// 
			this.openFilePage.Controls.Add(this.panel1);
			this.openFilePage.Controls.Add(this.header1);
			this.openFilePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.openFilePage.IsFinishPage = false;
			this.openFilePage.Location = new System.Drawing.Point(0, 0);
			this.openFilePage.Name = "openFilePage";
			this.openFilePage.Size = new System.Drawing.Size(514, 285);
			this.openFilePage.TabIndex = 6;
			this.openFilePage.ShowFromBack += new System.EventHandler(this.openFilePage_Show);
			this.openFilePage.CloseFromNext += new Gui.Wizard.PageEventHandler(this.openFilePage_CloseFromNext);
			this.openFilePage.ShowFromNext += new System.EventHandler(this.openFilePage_Show);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.nextLabel1);
			this.panel1.Controls.Add(this.browseButton);
			this.panel1.Controls.Add(this.browseTextBox);
			this.panel1.Controls.Add(this.browseLabel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 64);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(514, 221);
			this.panel1.TabIndex = 1;
			// 
			// nextLabel1
			// 
			this.nextLabel1.Location = new System.Drawing.Point(8, 88);
			this.nextLabel1.Name = "nextLabel1";
			this.nextLabel1.Size = new System.Drawing.Size(136, 16);
			this.nextLabel1.TabIndex = 15;
			this.nextLabel1.Text = "Click Next to continue.";
			// 
			// browseButton
			// 
			this.browseButton.BackColor = System.Drawing.SystemColors.Control;
			this.browseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.browseButton.Location = new System.Drawing.Point(272, 32);
			this.browseButton.Name = "browseButton";
			this.browseButton.TabIndex = 14;
			this.browseButton.Text = "Browse...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// browseTextBox
			// 
			this.browseTextBox.Location = new System.Drawing.Point(8, 32);
			this.browseTextBox.Name = "browseTextBox";
			this.browseTextBox.Size = new System.Drawing.Size(256, 21);
			this.browseTextBox.TabIndex = 13;
			this.browseTextBox.Text = "";
			this.browseTextBox.TextChanged += new System.EventHandler(this.browseTextBox_TextChanged);
			// 
			// browseLabel
			// 
			this.browseLabel.Location = new System.Drawing.Point(8, 16);
			this.browseLabel.Name = "browseLabel";
			this.browseLabel.Size = new System.Drawing.Size(296, 16);
			this.browseLabel.TabIndex = 12;
			this.browseLabel.Text = "Which Song List text file do you want to convert?";
			// 
			// header1
			// 
			this.header1.BackColor = System.Drawing.SystemColors.Control;
			this.header1.CausesValidation = false;
			this.header1.Description = "Choose the exported Song List file to convert.";
			this.header1.Dock = System.Windows.Forms.DockStyle.Top;
			this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
			this.header1.Location = new System.Drawing.Point(0, 0);
			this.header1.Name = "header1";
			this.header1.Size = new System.Drawing.Size(514, 64);
			this.header1.TabIndex = 0;
			this.header1.Title = "Select a Song List";
			// 
			// welcomePage
			// 
			this.welcomePage.Controls.Add(this.infoContainer1);
			this.welcomePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.welcomePage.IsFinishPage = false;
			this.welcomePage.Location = new System.Drawing.Point(0, 0);
			this.welcomePage.Name = "welcomePage";
			this.welcomePage.Size = new System.Drawing.Size(514, 285);
			this.welcomePage.TabIndex = 1;
			// 
			// infoContainer1
			// 
			this.infoContainer1.BackColor = System.Drawing.Color.White;
			this.infoContainer1.Controls.Add(this.welcomeText);
			this.infoContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoContainer1.Image = ((System.Drawing.Image)(resources.GetObject("infoContainer1.Image")));
			this.infoContainer1.Location = new System.Drawing.Point(0, 0);
			this.infoContainer1.Name = "infoContainer1";
			this.infoContainer1.PageTitle = "Song List to M3U Convertor";
			this.infoContainer1.Size = new System.Drawing.Size(514, 285);
			this.infoContainer1.TabIndex = 0;
			// 
			// welcomeText
			// 
			this.welcomeText.BackColor = System.Drawing.Color.White;
			this.welcomeText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.welcomeText.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.welcomeText.Location = new System.Drawing.Point(176, 56);
			this.welcomeText.Name = "welcomeText";
			this.welcomeText.ReadOnly = true;
			this.welcomeText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.welcomeText.Size = new System.Drawing.Size(328, 168);
			this.welcomeText.TabIndex = 9;
			this.welcomeText.Text = "This wizard takes a Song List exported from iTunes, and converts it into an M3U p" +
				"laylist.\n\nTo export a Song List from iTunes, select it and then choose \"Export Son" +
				"g List...\" from the File menu. In the Save As dialog, set \"Save as type\" to \"Text" +
				" files (*.txt)\".\n\nIf you have problems using this Convertor, mail convertor@song" +
				"list.example with details.\n\nClick Next to continue.";
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = "xml";
			this.openFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
			this.openFileDialog.Title = "Select Songlist XML file to convert";
			this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "m3u";
			this.saveFileDialog.Filter = "M3U Files (*.m3u)|*.m3u|All files (*.*)|*.*";
			this.saveFileDialog.Title = "Save converted M3U as ...";
			this.saveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog_FileOk);
			// 
			// WizardForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(514, 333);
			this.Controls.Add(this.wizard1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Songlist to M3U Convertor";
			this.wizard1.ResumeLayout(false);
			this.savePage.ResumeLayout(false);
			this.progressPage.ResumeLayout(false);
			this.finishPage.ResumeLayout(false);
			this.openFilePage.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.welcomePage.ResumeLayout(false);
			this.infoContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new WizardForm());
		}

		/// <summary>
		/// Swaps the extension for .m3u and drops the directory, e.g. "C:\lists\songs.txt" gives
		/// Name "songs.txt", Extension ".txt", result "songs.m3u"; with no extension ".m3u" is
		/// simply appended.
		/// </summary>
		private void setSuggestedOutfile(FileInfo infile)
		{
			string name = infile.Name, ext = infile.Extension;
			suggestedOutfile = name.Substring(0, name.Length - ext.Length) + ".m3u";
		}
		private void browseTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Next stays disabled while the path box is empty.
			wizard1.NextEnabled = (browseTextBox.TextLength > 0);
		}

		private void wizard1_Enter(object sender, System.EventArgs e)
		{
			wizard1.NextEnabled = false;
		}

		private void browseButton_Click(object sender, System.EventArgs e)
		{
			openFileDialog.ShowDialog(this);
		}

		private void openFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Fires only when the user confirms a file; setting the text also raises
			// `browseTextBox_TextChanged`.
			wizard1.NextEnabled = true;
			browseTextBox.Text = openFileDialog.FileName;
		}

		private void saveFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			wizard1.NextEnabled = true;
			saveTextBox.Text = saveFileDialog.FileName;
		}

		private void savePage_ShowFromNext(object sender, System.EventArgs e)
		{
			// Next waits for an output path and Back is blocked, since going back would leave the
			// finished conversion.
			wizard1.NextEnabled = false;
			wizard1.BackEnabled = false;
		}

		private void saveButton_Click(object sender, System.EventArgs e)
		{
			// Pre-fills the dialog with the name derived when the open-file page was left.
			saveFileDialog.FileName = suggestedOutfile;
			saveFileDialog.ShowDialog(this);
		}

		private void openFilePage_Show(object sender, System.EventArgs e)
		{
			wizard1.NextEnabled = (browseTextBox.TextLength > 0);
		}
		private void openFilePage_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
		{
			FileInfo songListFile = new FileInfo(browseTextBox.Text);
			// Runs before the existence check, so the suggestion follows whatever was typed; a
			// later valid pass overwrites it.
			setSuggestedOutfile(songListFile);

			if (!songListFile.Exists)
			{
				MessageBox.Show(this, songListFile.FullName+" does not exist.\nPlease verify the correct file name was given.", "Song List not found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Points the wizard back at this page instead of advancing, so the user can
				// correct the path.
				e.Page = openFilePage;
				return;
			}

			// A new convertor replaces any earlier one, so returning here after a failed
			// conversion starts fresh.
			convertor = new TabSepConvertor(songListFile);
		}

		private void saveTextBox_TextChanged(object sender, System.EventArgs e)
		{
			wizard1.NextEnabled = (saveTextBox.TextLength > 0);
		}

		private void progressPage_ShowFromNext(object sender, System.EventArgs e)
		{
			progNextLbl.Visible = false;
			wizard1.NextEnabled = false;
			wizard1.BackEnabled = false;

			// Handlers are attached to the convertor built on the previous page, before conversion
			// starts.
			convertor.ConversionStarted += new Convertor.ConversionStartedEventHandler(ConversionStarted);
			convertor.ConversionProgress += new Convertor.ConversionProgressEventHandler(ConversionProgress);
			AsyncConversionDelegate d = new AsyncConversionDelegate(convertor.Convert);
			// `Convert` runs on a pool thread; the delegate itself is passed as state so the
			// callback can call `EndInvoke` on it.
			d.BeginInvoke(new AsyncCallback(AsyncConversionFinished), d);
		}

		private void successInfo_Enter(object sender, System.EventArgs e)
		{
			wizard1.BackEnabled = false;
		}

		private void savePage_ShowFromBack(object sender, System.EventArgs e)
		{
			wizard1.BackEnabled = false;
		}

		private void wizard1_CloseFromCancel(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void savePage_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
		{
			FileInfo saveFile = new FileInfo(saveTextBox.Text);

			try 
			{
				// Any exception from writing keeps the user on the save page with a warning.
				convertor.SaveOutput(saveFile);
			}
			catch(System.Exception)
			{
				MessageBox.Show(this, saveFile.FullName+"\nCould not write file.\nPlease verify the correct path was given.", "Failed to save M3U", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Page = savePage;
			}
		}

		public void ConversionStarted(object sender, Convertor.ConversionStartedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				// Called from the worker thread, so the same arguments are re-posted to the form's
				// thread and this call returns.
				this.BeginInvoke(new Convertor.ConversionStartedEventHandler(ConversionStarted), new object[] { sender, e });
				return;
			}
			// Sets `Minimum` first, then `Value` to the same number, e.g. Min 0, Max 200 gives an
			// empty bar out of 200.
			progressBar.Value = progressBar.Minimum = e.Min;
			progressBar.Maximum = e.Max;
		}
		public void ConversionProgress(object sender, Convertor.ConversionProgressEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new Convertor.ConversionProgressEventHandler(ConversionProgress), new object[] { sender, e });
				return;
			}
			// Keeps `Value` from passing `Maximum`, e.g. Max 100, Value 95, Increment 10 is
			// skipped and the bar stays at 95.
			if (e.Increment <= progressBar.Maximum - progressBar.Value)
			{
				progressBar.Value += e.Increment;
			}
		}
		public void AsyncConversionFinished(IAsyncResult res)
		{
			// the callback comes on a pool thread; finish on the form's own thread
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new AsyncCallback(AsyncConversionFinished), new object[] { res });
				return;
			}
			AsyncConversionDelegate d = (AsyncConversionDelegate)res.AsyncState;
			try 
			{
				// Rethrows any exception `Convert` raised on the worker thread, so the catches
				// below see it.
				d.EndInvoke(res);
				// Fills the bar in case increments fell short of the maximum.
				progressBar.Value = progressBar.Maximum;
				wizard1.NextEnabled = true;
				progNextLbl.Visible = true;
			}
			catch(InvalidSongListException)
			{
				MessageBox.Show(this, "Not a valid Song List text file.\nWhen exporting from iTunes, make sure to set 'Save as type' to 'Text files'.", "Not a valid Song List", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Returns to the open-file page so another file can be chosen.
				wizard1.Back();
			}
			catch(ConvertorException ex)
			{
				MessageBox.Show(this, "Error encountered during conversion process: "+ex.Message, "Error during conversion", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				wizard1.Back();
			}
		}
	}
} 
