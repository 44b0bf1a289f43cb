// Stands in for the Gui.Wizard control library, which no registry serves.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gui.Wizard
{
	/// <summary>
	/// Shows its pages one at a time, in the order of Pages, above a row of
	/// Back, Next and Cancel buttons.
	/// </summary>
	public class Wizard : UserControl
	{
		private List<WizardPage> pages = new List<WizardPage>();
		private WizardPage current;
		private Panel buttonPanel;
		private Button backButton;
		private Button nextButton;
		private Button cancelButton;

		/// <summary>
		/// Raised by the Cancel button; unless a handler cancels it, the form closes.
		/// </summary>
		public event CancelEventHandler CloseFromCancel;

		public Wizard()
		{
			this.backButton = this.CreateButton("backButton", "< Back", 273, new EventHandler(this.backButton_Click));
			this.nextButton = this.CreateButton("nextButton", "Next >", 348, new EventHandler(this.nextButton_Click));
			this.cancelButton = this.CreateButton("cancelButton", "Cancel", 431, new EventHandler(this.cancelButton_Click));
			this.buttonPanel = new Panel();
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Height = 48;
			this.buttonPanel.Controls.AddRange(new Control[] { this.backButton, this.nextButton, this.cancelButton });
			this.Controls.Add(this.buttonPanel);
		}

		/// <summary>
		/// The pages, in the order the wizard goes through them.
		/// </summary>
		public List<WizardPage> Pages
		{
			get { return this.pages; }
		}

		public bool NextEnabled
		{
			get { return this.nextButton.Enabled; }
			set { this.nextButton.Enabled = value; }
		}

		public bool BackEnabled
		{
			get { return this.backButton.Enabled; }
			set { this.backButton.Enabled = value; }
		}

		/// <summary>
		/// Shows the page before the current one.
		/// </summary>
		public void Back()
		{
			WizardPage page = this.pages[this.pages.IndexOf(this.current) - 1];
			this.ActivatePage(page);
			page.OnShowFromBack();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			// the button row is docked first, so that the pages fill what is left
			this.buttonPanel.SendToBack();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (this.pages.Count > 0)
				this.ActivatePage(this.pages[0]);
		}

		private Button CreateButton(string name, string text, int x, EventHandler click)
		{
			Button button = new Button();
			button.Name = name;
			button.Text = text;
			button.Location = new Point(x, 12);
			button.Size = new Size(75, 23);
			button.Click += click;
			return button;
		}

		/// <summary>
		/// Shows the page alone and sets the buttons' defaults for it.
		/// </summary>
		private void ActivatePage(WizardPage page)
		{
			foreach (WizardPage other in this.pages)
				other.Visible = (other == page);
			this.current = page;
			this.BackEnabled = (this.pages.IndexOf(page) > 0);
			this.NextEnabled = true;
			this.nextButton.Text = page.IsFinishPage ? "Finish" : "Next >";
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			this.Back();
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			if (this.current.IsFinishPage)
			{
				this.FindForm().Close();
				return;
			}
			PageEventArgs args = new PageEventArgs(this.pages[this.pages.IndexOf(this.current) + 1]);
			this.current.OnCloseFromNext(args);
			if (args.Page != this.current)
			{
				this.ActivatePage(args.Page);
				args.Page.OnShowFromNext();
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			CancelEventArgs args = new CancelEventArgs();
			if (this.CloseFromCancel != null)
				this.CloseFromCancel(this, args);
			if (!args.Cancel)
				this.FindForm().Close();
		}
	}
}
