using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using System.Drawing;



namespace Infragistics.Win
{
	/// <summary>
	/// UIElement for displaying text in an <see cref="EditorWithTextUIElement"/>.
	/// </summary>
	public class EditorWithTextDisplayTextUIElement : TextUIElement
	{
		#region EditorWithTextDisplayTextUIElement

		// The EditorWithTextUIElement which has this element
		// as a child.
		//
		private EditorWithTextUIElement editorWithTextUIElement = null;

		/// <summary>
		/// Constructs a element to display editor's text in inside a <see cref="EditorWithTextUIElement"/>
		/// </summary>
		/// <param name="parentElement">Parent of this element</param>
		/// <param name="text">Text to display</param>
		public EditorWithTextDisplayTextUIElement( 
			UIElement parentElement, 
			string text ) : base( parentElement, text )
		{
			// The parent reference stays null unless the parent is an EditorWithTextUIElement. The
			// overrides below dereference it without a check, so any other parent will fail.
			if ( parentElement is EditorWithTextUIElement )
			{
				this.editorWithTextUIElement = parentElement as EditorWithTextUIElement;
			}
		}

		#endregion // EditorWithTextDisplayTextUIElement

		#region OnMouseDown

		/// <summary>
		/// When overriden in a derived class, provides implementation for handling
		/// the MouseDown event.
		/// </summary>
		/// <param name="e">MouseEventArgs instance</param>
		/// <param name="adjustableArea">True if the adjustable area is met</param>
		/// <param name="captureMouseForElement">out member. Holds the ID of the element
		/// to capture the mouse for.</param>
		/// <returns>Returns True if the event has been handled</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea,
			ref UIElement captureMouseForElement )
		{
			EditorWithText ewt = 
				this.editorWithTextUIElement.Editor as EditorWithText;

			// EnteringEditFromMouseClick is set in EditorWithTextUIElement.OnMouseDown.
			// 
			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		#endregion // OnMouseDown

		#region OnMouseUp

		/// <summary>
		/// When overriden in a derived class, provides implementation for handling
		/// the MouseUp event.
		/// </summary>
		/// <param name="e">MouseEventArgs instance</param>
		/// <returns>Returns True if the event has been handled</returns>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			EditorWithText ewt = 
				this.editorWithTextUIElement.Editor as EditorWithText;

			// Clears the flag that EditorWithTextUIElement.OnMouseDown set, which ends the click
			// that entered edit mode.
			if ( null != ewt )
				ewt.EnteringEditFromMouseClick = false;

			return base.OnMouseUp( e );
		}

		#endregion // OnMouseUp

		#region InitAppearance

		/// <summary>
		/// This method is called whenever the appearance needs to be resolved.
		/// </summary>
		/// <param name="appearance">Appearance object to initialize</param>
		/// <param name="requestedPropFlags">Flags indicating what properties are requested for resolution</param>
		protected override void InitAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedPropFlags )
		{
			// The text area is resolved first, and the "SelectedText" custom area then fills any
			// properties that are still requested.
			this.editorWithTextUIElement.Owner.ResolveAppearance( 
				this.editorWithTextUIElement.OwnerContext,
				ref appearance, 
				ref requestedPropFlags, 
				EmbeddableEditorArea.Text );

			// Override the appearance if we are drawing a tooltip
			if (this.editorWithTextUIElement.HighestLevelEmbeddableElement.IsToolTip)
			{
				appearance.BackColor         = SystemColors.Info;
				appearance.ForeColor         = SystemColors.InfoText;
				appearance.BackGradientStyle = GradientStyle.None;

				// reset the requested back and fore color properies
				//
				requestedPropFlags &= ~AppearancePropFlags.BackColor;
				requestedPropFlags &= ~AppearancePropFlags.ForeColor;
				requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
			}

			// Pass in whether we are hot tracking.
			// 
			bool isHotTracking = editorWithTextUIElement.IsHotTracking;
			this.editorWithTextUIElement.Owner.ResolveAppearance (
				   this.editorWithTextUIElement.OwnerContext, ref appearance, 
				   ref requestedPropFlags, 
				   EmbeddableEditorArea.Custom, isHotTracking,
				   "SelectedText");

			// The element's own alignment then fills what is still requested.
			base.InitAppearance(ref appearance, ref requestedPropFlags );
		}

		#endregion // InitAppearance

		#region DrawsFocusRect

		/// <summary>
		/// Called by draw to see whether the element should have a focus rect
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				return this.editorWithTextUIElement.Owner.ShouldDrawFocus(this.editorWithTextUIElement.OwnerContext);
			}
		}


		#endregion // DrawsFocusRect

		#region DrawBackColor

		/// <summary>
		/// Draws the back color for this element
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;

			// Back colour is drawn only when the owner resolves the "SelectedText" area; an empty
			// colour falls back to the window colour.
			if ( !this.editorWithTextUIElement.Owner.ResolveAppearance(this.editorWithTextUIElement.OwnerContext,
				ref appData, ref requestedProps, EmbeddableEditorArea.Custom, false, "SelectedText") )
				return;

			if ( appData.BackColor.IsEmpty )
				appData.BackColor = SystemColors.Window;

			DrawUtility.DrawBackColor(drawParams.Graphics, ref appData, this.RectInsideBorders, this.RectInsideBorders, true, drawParams.AlphaBlendMode );

		}

		#endregion DrawBackColor	

		#region Enabled

		/// <summary>
		/// Gets or sets whether this element is enabled
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return this.editorWithTextUIElement.Owner.IsEnabled( this.editorWithTextUIElement.OwnerContext );
			}
			set
			{
				base.Enabled = value;
			}
		}

		#endregion // Enabled
	}
}
