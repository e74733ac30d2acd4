/*
 * Builds the two design-time wizard dialogs for grids. Each gets one start page and one finish
 * page, each page linked back to its wizard, help hidden, the grid's font and a localized caption.
 * The initialization wizard does its setup inside a try block, so a failure shows as a message box
 * instead of propagating. The layout wizard clears any existing pages before adding its own, and
 * its constructor lets setup errors escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace Infragistics.Win.UltraWinGrid.Design
{
	#region UltraGridInitializationWizard class

	/// <summary>
	/// UltraGridInitializationWizard - A wizard used for initialization an UltraGrid control.
	/// Inherits form WizardForm.
	/// </summary>
	public partial class UltraGridInitializationWizard : Infragistics.Win.Forms.WizardForm
	{
		#region Private Methods

		private void Init(UltraGrid grid)
		{
			this.grid = grid;
			try
			{
				// On failure the message is shown and the wizard keeps whatever pages were added
				// before the error.
				this.Onload(grid);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		private void Onload(UltraGrid grid)
		{
			this.StartPage = new WizardDataSourceSelectionControl();
			// Each page is given its Wizard before it is added to WizardPages.
			this.StartPage.Wizard = this;

			this.FinishPage = new WizardLastPage();
			this.FinishPage.Wizard = this;

			this.WizardPages.Add( this.StartPage );
			this.WizardPages.Add( this.FinishPage );

			this.ShowHelp = false;
			// A null grid throws here, after both pages are already added; Init catches it.
			this.Font = grid.Font;

			this.Text = Shared.SR.GetString("Caption_GridInitWizDlg");
			this.sucessString	= Shared.SR.GetString("Caption_WizFinalPage");
		}

		
		#endregion // Private Methods
	}
	
	#endregion // UltraGridInitializationWizard class

	#region UltraGridLayoutWizard class
	/// <summary>
	/// UltraGridLayoutWizard class
	/// </summary>
	public partial class UltraGridLayoutWizard : Infragistics.Win.Forms.WizardForm
	{
		#region Private vars
		internal UltraGridBase grid;
		#endregion // Private vars

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="UltraGridLayoutWizard"/>
		/// </summary>
		/// <param name="grid"><see cref="UltraGridBase"/> the wizard is designed for.</param>
		public UltraGridLayoutWizard( UltraGridBase grid )
		{
			this.grid = grid;
			this.InitializeComponent();
			// Runs after InitializeComponent, so the clear in Initialize removes any pages added
			// before it.
			this.Initialize();
			this.InitializeControls();
		}
		#endregion // Constructor

		#region Private methods
		private void Initialize()
		{
			//Initialize wizard property values
			if( this.WizardPages.Count > 0 )
				this.WizardPages.Clear();

			this.StartPage = new WizardLayoutSelectionControl();
			this.StartPage.Wizard = this;

			this.FinishPage = new WizardLayoutLastPage();
			this.FinishPage.Wizard = this;

			this.WizardPages.Add( this.StartPage );
			this.WizardPages.Add( this.FinishPage );

			this.ShowHelp = false;
			// Here a null grid makes the constructor throw, because no catch surrounds this setup.
			this.Font = grid.Font;

			this.Text = Shared.SR.GetString("Caption_LayoutWizDlg");
		}
		#endregion // Private methods

	}
	#endregion // UltraGridLayoutWizard class
}
