using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Represents a UIElement that completes the connection to the node border.
	/// </summary>
	public class NodeConnectorUIElement : UIElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NodeConnectorUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		public NodeConnectorUIElement( UIElement parent ) : base ( parent )
		{
		}	

		/// <summary>
		/// Initializes the appearance.
		/// </summary>
		/// <param name="appearance">The appearence to initialized</param>
		/// <param name="requestedProps">The requested properties.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The connector color comes only from the tree, not from any appearance chain.
			appearance.BorderColor = this.TreeControl.NodeConnectorColor;
		}

		/// <summary>
		/// Draws the back color.
		/// </summary>
		/// <param name="drawParams">The draw params.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Draws the image background.
		/// </summary>
		/// <param name="drawParams">The draw params.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Draws the foreground.
		/// </summary>
		/// <param name="drawParams">The draw params.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			//Abort if the invalid rectangle (from which the UI is being drawn) 
			//doesn't intersect this rectangle
			if (!drawParams.InvalidRect.IntersectsWith(this.rectValue))
				return;

			Rectangle bounds = this.rectValue;
			// Narrows the element to a one-pixel vertical line centred horizontally; e.g. Left 10,
			// Right 20 gives X 15.
			bounds.X = (bounds.Left+bounds.Right)/2;
			bounds.Width = 1;
			// Extends the line one pixel downward so it reaches the node border instead of
			// stopping a pixel short.
			bounds.Height += 1;
			
			//start with the left line on
			System.Windows.Forms.Border3DSide border = System.Windows.Forms.Border3DSide.Left;

			//determine the cap styling
			UIElementBorderStyle cap = this.TreeControl.NodeConnectorBorderStyle;

			
			// Soft styles draw two sides, so the line is widened to two pixels to give the left
			// and right edges room; other styles keep the single left line.
			switch (cap)
			{
				case UIElementBorderStyle.InsetSoft:
					bounds.Width += 1;
					border |= System.Windows.Forms.Border3DSide.Right;
					break;
				// Also shifts one pixel left so the two-pixel raised line stays centred on the
				// same X as the inset case spans rightward.
				case UIElementBorderStyle.RaisedSoft :
					bounds.X -=1;
					bounds.Width += 1;
					border |= System.Windows.Forms.Border3DSide.Right;
					break;
			}

			drawParams.DrawBorders( this.TreeControl.NodeConnectorBorderStyle  ,
									border ,
					                drawParams.AppearanceData.BorderColor,
					                bounds, drawParams.InvalidRect );
                    
		}        


		/// <summary>
		/// Returns the associated control.
		/// </summary>
		public UltraTree TreeControl
		{
			get{ return (UltraTree)this.GetContext(typeof(UltraTree)); }
		}    
	}


	
}
