using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Infragistics.Win.UltraWinGrid.Design
{
	/// <summary>
	/// The designer class for the UltraGrid <see cref="Control"/>
	/// </summary>
	public class UltraGridDesigner : UltraControlDesigner
	{
		/// <summary>
		/// Set once the extra verbs are appended, so repeated reads of Verbs do not add duplicate
		/// entries to the same collection.
		/// </summary>
		private bool verbsAdded = false;

		/// <summary>
		/// Gets a collection of designer verbs for the <see cref="UltraControlDesigner"/> 
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbCollection = base.Verbs;

				// When the base returns null there is nothing to append to, so the flag stays
				// false and a later read tries again.
				if ( ! this.verbsAdded && verbCollection != null )
				{
					// The setup wizard verb is offered only for UltraGrid, while the layout and
					// reset verbs apply to any UltraGridBase, the combo included.
					UltraGrid grid = this.Control as UltraGrid;
					if (grid != null)
						verbCollection.Add( new DesignerVerb(Shared.SR.GetString("UltraGridDesignerVerbSetupWizard"), new System.EventHandler(this.ShowSetupWizard) ) );

					UltraGridBase gridBase = this.Control as UltraGridBase;
					if (gridBase != null)
					{
						verbCollection.Add( new DesignerVerb(Shared.SR.GetString("UltraGridDesignerVerbLayoutWizard"), new System.EventHandler(this.DisplayLayoutWizard) ) );							
						verbCollection.Add( new DesignerVerb(Shared.SR.GetString("UltraGridDesignerVerbResetLayout"), new System.EventHandler(this.ResetLayout) ) );
					}

					this.verbsAdded = true;
				}

				return verbCollection;
			}
		}

		#region Private Methods
		/// <summary>
		/// Prompts the user for a reset and performs the reset if asked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ResetLayout(object sender, EventArgs e)
		{
			// With no UltraGridBase attached there is no layout to reset, so the command does
			// nothing.
			UltraGridBase grid = this.Control as UltraGridBase;
			if ( grid == null )
				return;

			// Ask before resetting
			string sMessage		= Shared.SR.GetString("UltraGridDesignerResetLayoutMessage");
			string sCaption		= Shared.SR.GetString("UltraGridDesignerResetLayoutTitle");
			MessageBoxButtons	msgBoxButtons	= MessageBoxButtons.YesNo;
			MessageBoxIcon		msgBoxIcon		= MessageBoxIcon.Question;

			// The layout is reset only on an explicit Yes; No or closing the box leaves it
			// untouched.
			DialogResult retVal = MessageBox.Show(sMessage,sCaption,msgBoxButtons,msgBoxIcon);

			if (retVal == DialogResult.Yes)		
				grid.DisplayLayout.Reset();
		}

		/// <summary>
		/// Method used to show the Setup Wizard
		/// </summary>
		/// <param name="sender">The object that send the event</param>
		/// <param name="e">The EventHandler</param>
		private void ShowSetupWizard(object sender, EventArgs e)
		{
			// Any exception from building or showing the wizard is swallowed, so a failing wizard
			// never propagates out of the verb handler.
			try
			{
				UltraGridInitializationWizard wizard = new UltraGridInitializationWizard(this.Control as UltraGrid);

				// Showing the dialog through the designer's IUIService parents it to the design
				// environment; without that service it falls back to a plain modal dialog.
				IUIService uiService = this.GetService(typeof(IUIService)) as IUIService;

				if (uiService != null)				
					uiService.ShowDialog( wizard );				
				else				
					wizard.ShowDialog();

				wizard.Dispose();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Method used to show the Layout Wizard
		/// </summary>
		/// <param name="sender">The object that send the event</param>
		/// <param name="e">The EventHandler</param>
		private void DisplayLayoutWizard(object sender, EventArgs e)
		{
			try
			{
				// The control is passed with "as", so a control of another type reaches the wizard
				// as null.
				UltraGridLayoutWizard wizard = new UltraGridLayoutWizard(this.Control as UltraGridBase );

				IUIService uiService = this.GetService(typeof(IUIService)) as IUIService;

				if (uiService != null)				
					uiService.ShowDialog( wizard );				
				else				
					wizard.ShowDialog();

				wizard.Dispose();
			}
			catch (Exception)
			{
			}
		}

		#endregion
	}
}
