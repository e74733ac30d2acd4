using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid.Design
{
	/// <summary>
	/// UltraCombo Designer (Inherits from UltraGridDesigner).
	/// </summary>
	public class UltraComboDesigner : UltraGridDesigner
	{
		// The UltraCombo's designer, so that autosizing works at design time

		/// <summary>
		/// Gets the selection rules that indicate the movement capabilities of a component.
		/// </summary>
		public override SelectionRules SelectionRules
		{
			// With AutoSize on, the combo can only be moved and sized left and right; the height
			// is left to the control.
			get
			{
				UltraCombo combo = this.Control as UltraCombo;
				SelectionRules rules = SelectionRules.Visible;
				// A locked designer stays locked and gets neither move nor resize rules.
				if ( (base.SelectionRules & SelectionRules.Locked ) != 0)
				{
					rules |= SelectionRules.Locked;
				}
				else
				{
					rules |= SelectionRules.Moveable
							| SelectionRules.LeftSizeable
							| SelectionRules.RightSizeable;
				}
				// With AutoSize off the combo behaves like any other control and uses the base
				// rules unchanged.
				if ( combo != null && combo.AutoSize == false )
					return base.SelectionRules;

				return rules;
			}
		}
	}	
}
