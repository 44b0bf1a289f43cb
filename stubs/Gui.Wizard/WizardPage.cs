// Stands in for the Gui.Wizard control library, which no registry serves.
using System;
using System.Windows.Forms;

namespace Gui.Wizard
{
	/// <summary>
	/// Handles the leaving of a page by its Next button.
	/// </summary>
	public delegate void PageEventHandler(object sender, PageEventArgs e);

	/// <summary>
	/// Names the page that the wizard shows next; a handler may change it.
	/// </summary>
	public class PageEventArgs : EventArgs
	{
		private WizardPage page;

		public PageEventArgs(WizardPage page)
		{
			this.page = page;
		}

		public WizardPage Page
		{
			get { return this.page; }
			set { this.page = value; }
		}
	}

	/// <summary>
	/// One page of a Wizard.
	/// </summary>
	public class WizardPage : Panel
	{
		private bool isFinishPage;

		public event EventHandler ShowFromNext;
		public event EventHandler ShowFromBack;
		public event PageEventHandler CloseFromNext;

		public bool IsFinishPage
		{
			get { return this.isFinishPage; }
			set { this.isFinishPage = value; }
		}

		internal void OnShowFromNext()
		{
			if (this.ShowFromNext != null)
				this.ShowFromNext(this, EventArgs.Empty);
		}

		internal void OnShowFromBack()
		{
			if (this.ShowFromBack != null)
				this.ShowFromBack(this, EventArgs.Empty);
		}

		internal void OnCloseFromNext(PageEventArgs e)
		{
			if (this.CloseFromNext != null)
				this.CloseFromNext(this, e);
		}
	}
}
