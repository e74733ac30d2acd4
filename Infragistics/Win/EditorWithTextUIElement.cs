using System;
using Infragistics.Shared;
using Infragistics.Win;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Security.Permissions;


namespace Infragistics.Win
{
	/// <summary>
	/// A UI element that corresponds to an EditorWithText embeddable editor.
	/// </summary>		
	public class EditorWithTextUIElement : EmbeddableUIElementBase
	{
		#region Private Vars

		// internal const
		internal const int interElementPadding = 1;

		// used for hot tracking
		//
		private bool mouseOver = false;

		private EditorWithText editorWithText = null;

		/// <summary>
		/// Reentrancy guard: PositionChildElements returns at once while set, and OnBeforeDraw
		/// skips dirtying the children during layout.
		/// </summary>
		private bool inPositionChildElements = false;

		// Cache the ones used to latest draw the element.
		private object			lastValue		= null;
		private string			lastFormat		= null;
		private IFormatProvider lastFormatProvider = null;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parentElement">The element to use for this element's parent. It
		/// cannot be null.</param>
		/// <param name="owner">For embeddable ui elements that expose a <see cref="IProvideEmbeddableElementOwnerInfo"/>
		/// interface, this param will always be valid. That being said, it may also chose
		/// to use an implementation of the <see cref="EmbeddableEditorOwnerBase"/> class which
		/// provides its own default implementation and adds additional properties and methods
		/// that are specific to the type of element this is an owner for.</param>
		/// <param name="editor">The <see cref="EmbeddableEditorBase"/> provides and instance of the class
		/// that will be used to handle the various editing capabilities of the editor.</param>
		/// <param name="ownerContext">Generic parameter used by the <see cref="EmbeddableEditorOwnerBase"/>
		/// class for a variety of purposes. It is passed in as a separate parameter to this call so that
		/// it is available to the constructor.</param>
		/// <param name="includeEditElements">When editors expose a <see cref="EmbeddableEditorBase.EditUIElementType"/>,
		/// they also support exposing additional elements when the element is placed into edit mode. This
		/// parameter is used to describe whether any edit elements should be created and added to the collection
		/// of child elements.</param>
		/// <param name="reserveSpaceForEditElements">When <i>includeEditElements</i> is true, this parameter
		/// indicates whether positioning of the other child elements should account for the space the edit elements
		/// occupy.</param>
		/// <param name="drawOuterBorders">Used by the editor element to determine whether it should draw its outer
		/// borders when not in edit mode.</param>
		/// <param name="isToolTip">Indicates whether the element is being used to support tooltips.</param>
		public EditorWithTextUIElement( UIElement parentElement,
            EmbeddableEditorOwnerBase owner,
			EmbeddableEditorBase editor,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip )
			: base( parentElement, 
			        owner,
			        editor,
			        ownerContext,
			        includeEditElements,
					reserveSpaceForEditElements,
					drawOuterBorders,
					isToolTip )
		{
			this.editorWithText = editor as EditorWithText;

		}

		#endregion // Constructor

		#region InitAppearance

		/// <summary>
		/// This method is called whenever the appearance needs to be resolved.
		/// </summary>
		/// <param name="appearance">Appearance object to initialize</param>
		/// <param name="requestedPropFlags">Flags indicating what properties are requested for resolution</param>
		protected override void InitAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedPropFlags )
		{
            // Override the appearance if we are drawing a tooltip
            if (this.HighestLevelEmbeddableElement.IsToolTip)
            {
                // Tooltips always use the system info colours with no gradient; clearing the flags
                // stops the owner from overriding them below.
                appearance.BackColor         = SystemColors.Info;
                appearance.ForeColor         = SystemColors.InfoText;
                appearance.BackGradientStyle = GradientStyle.None;

                // reset the requested back and fore color properies
                //
                requestedPropFlags &= ~AppearancePropFlags.BackColor;
                requestedPropFlags &= ~AppearancePropFlags.ForeColor;
                requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
            }

			EmbeddableElementDisplayStyle displayStyle = this.Owner.GetDisplayStyle( this.OwnerContext );

			// If this is the office xp display style try to get
			// as close as possible to their highlighting by defaulting the border to
			// the user's highlight color. We will also override the
			// border style for this type
			//
			if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle )
			{
				// Office XP style defaults the border to the highlight colour, and clearing the
				// flag keeps the owner from replacing it.
				appearance.BorderColor = SystemColors.Highlight;
				requestedPropFlags &= ~AppearancePropFlags.BorderColor;
			}

			// Falls back to the editor's default appearance only when the owner did not resolve
			// the text area.
			if ( !this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedPropFlags, 
				EmbeddableEditorArea.Text, this.IsHotTracking ) )
			{
				this.editorWithText.ApplyDefaultAppearance( ref appearance, ref requestedPropFlags );
			}
		}

		#endregion // InitAppearance

		#region Cursor

		/// <summary>
		/// Resolves and returns the cursor associated with this element.
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				if ( !this.Owner.UseDefaultEditorCursor( this.OwnerContext ) )
					return base.Cursor;

				// Disabled elements, or those the owner says not to draw as active, keep the base
				// cursor.
				if ( !this.Owner.IsEnabled(this.OwnerContext) ||
					DefaultableBoolean.False == this.Owner.DrawAsActive( this.OwnerContext ) )
					return base.Cursor;
				
				// The I-beam is offered only when free typing is allowed, no cursor was resolved,
				// and the mouse is over the element.
				if ( !this.Owner.MustSelectFromList(this.OwnerContext) )
				{
					AppearanceData appData = new AppearanceData();
					AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;
					this.InitAppearance(ref appData, ref requestedProps);

					// Don't want to cache this one, because appearance is changing based on context
					// which is not part of cache key
					//
					if ( appData.Cursor == null && this.mouseOver )
						return Cursors.IBeam;
				}

				return base.Cursor;


			}
		}

		#endregion //Cursor

		#region DrawBackColor

		/// <summary>
		/// Draws the back color for this element
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// While editing a free-text editor the back colour is painted over the client rect
			// rather than through the base drawing.
			if ( this.IsInEditMode &&
				!this.Owner.MustSelectFromList(this.OwnerContext) )
			{
				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;

				this.InitAppearance( ref appData, ref requestedProps );

				DrawUtility.DrawBackColor(drawParams.Graphics, ref appData, this.ClientRect, this.ClientRect, true, drawParams.AlphaBlendMode );
			}
			else
				base.DrawBackColor( ref drawParams );
		}

		#endregion DrawBackColor

		#region OnBeforeDraw

		protected override void OnBeforeDraw()
		{
			// Re-sync the child elements only when the value or its format has changed.
			if (this.Owner != null)
			{
				if (!this.IsInEditMode)
				{
					string format = null;
					IFormatProvider formatProvider = null;

					object val = this.Owner.GetValue( OwnerContext );

					this.Owner.GetFormatInfo( OwnerContext, out format, out formatProvider );

					// Nothing changed since the last draw, so the child elements are left as they
					// are; the value is compared with Equals so equal boxed values also match.
					if ( format == this.lastFormat && formatProvider == this.lastFormatProvider &&
						 ( val == this.lastValue || ( this.lastValue != null && this.lastValue.Equals( val ) ) ) )
						return;

					this.lastValue = val;

					this.lastFormat = format;
					this.lastFormatProvider = formatProvider;
				}
			}

			// Dirtying children from inside PositionChildElements would trigger another layout
			// pass.
			if ( !this.inPositionChildElements )
				this.DirtyChildElements( false );

			base.OnBeforeDraw( );
		}


		#endregion OnBeforeDraw

		#region PositionChildElements
		/// <summary>
		/// Positions the child elements of the element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Guards against recursion when something reached from layout asks for layout again;
			// the flag is cleared in finally.
			if (this.inPositionChildElements)
				return;

			try
			{
				this.inPositionChildElements = true;

				EditorWithText editor = this.Editor as EditorWithText;

				// Get the text to display the correct text units. (The value in the edit
				// control or the diplay text).
				//
				string text = editor.GetElementText( this.HighestLevelEmbeddableElement, false );

				// Text element

				// check for reusable elements
				EditorWithTextDisplayTextUIElement textElement = (EditorWithTextDisplayTextUIElement) UIElement.ExtractExistingElement( this.childElementsCollection, typeof( EditorWithTextDisplayTextUIElement ), true );

				if ( null == textElement )
					textElement = new EditorWithTextDisplayTextUIElement( this, text );
				else
				{
					// Make sure we turn off multiline mode since we never 
					// use display text in multiline mode
					//
					textElement.Text		= text;
					// A reused text element may still carry multiline, wrap or padding settings
					// from before, so they are reset and applied again further down.
					textElement.MultiLine	= false;
					textElement.WrapText	= false;
					// Reset padding
					textElement.Padding		= Size.Empty;
				}

				// let the text element keep track of how much text
				// was rendered so this (the editor) can synchronize the child elements
				// when the appearance changes
				//
				textElement.TrackCharactersRendered = true;

				// clear the existing elements
				this.ChildElements.Clear( );

				// Get out client rectangle (used for positioning elements)
				Rectangle clientRect = this.ClientRect;

				// used to get the scaled image size
				Size scaledImageSize;

				// Get the image using the text retreived
				//
				AppearanceData appData = new AppearanceData();
				// All render properties are resolved here because image alignment, text alignment
				// and the image itself are all read from the same data.
				AppearancePropFlags requestedProps = ( AppearancePropFlags ) 0;

				requestedProps |= AppearancePropFlags.AllRender;
				this.InitAppearance( ref appData, ref requestedProps );

				Image image = this.GetImage( text, appData );
			
				ImageUIElement imageElement = null;

				// This is used to determin whether we have a separate image to display
				// We need this to determine how much padding to accomodate for.
				//
				int imagePadding = 0;

				if ( image != null )
				{
					imageElement = new ImageUIElement( this, image );

					// Support for a color in the image to be treated as transparent.
					// 
					Color imageTransparentColor = this.Owner.GetImageTransparentColor( this.OwnerContext );
					// Color.Transparent means no colour is mapped; otherwise pixels of the given
					// colour are drawn transparent.
					if ( Color.Transparent != imageTransparentColor )
					{
						ColorMap[] cm = new ColorMap[] { new ColorMap() };
						cm[0].NewColor = Color.Transparent;
						cm[0].OldColor = imageTransparentColor;
						imageElement.ColorMaps = cm;
					}
					
					this.GetImageSize( image, out scaledImageSize );
				
					imageElement.Scaled = true;

					// Calculate the imageElement rectangle based on its halignment and valignment.
					Rectangle imageElementRect = 
						new Rectangle( clientRect.Left, clientRect.Top, scaledImageSize.Width, scaledImageSize.Height );

					this.ChildElements.Add( imageElement );
					
					// Align image element horizontally
					DrawUtility.AdjustHAlign( appData.ImageHAlign, ref imageElementRect, clientRect );
					
					// Align image element vertically
					DrawUtility.AdjustVAlign( appData.ImageVAlign, ref imageElementRect, clientRect );

					// Moves the image 1 pixel away from the edge it is aligned to.
					if ( appData.ImageHAlign == HAlign.Left )
						imageElementRect.Offset(1, 0 );

					if ( appData.ImageHAlign == HAlign.Right )
						imageElementRect.Offset( -1, 0 );


					// Now use rectangle after having been aligned.
					imageElement.Rect = imageElementRect;

					// The padding is used later when deflating the text box rectangle, which adds
					// 2 pixels of padding beside the image.
					imagePadding = EditorWithTextUIElement.interElementPadding;
				}
				
				int imageWidth = this.GetLargestImageWidth( );

				Rectangle textRect = textElement.Rect;

				// A centred image shares the whole client rect with the text.
				if ( appData.ImageHAlign == HAlign.Center )
					textRect = clientRect;
				else if ( imageElement != null )
				{
					Rectangle rectBesideImage = this.ClientRect;

					// The text is indented based on the largest image size even when
					// the image size is empty.
					// 
					int imageGap = 1;
					// Width left for the text after the wider of this image and the largest list
					// image, plus 1 pixel on each side. For example, width 100 with images 16 and
					// 20 gives 100 - (20 + 2) = 78.
					int textWidth = clientRect.Width - ( Math.Max( imageElement.Rect.Width, imageWidth ) + imageGap * 2 );

					if ( appData.ImageHAlign == HAlign.Left )
					{
						rectBesideImage = 
							new Rectangle( Math.Max( imageElement.Rect.Right, imageElement.Rect.Left + imageWidth ) + imageGap,
							clientRect.Top, textWidth, clientRect.Height );
					}
					else if ( appData.ImageHAlign == HAlign.Right )
					{
						rectBesideImage =
							new Rectangle( this.ClientRect.Left,
							clientRect.Top, textWidth, clientRect.Height );
					}

					textRect = rectBesideImage;
				}
				else
				{
					// Without an image the text is still indented by the largest list image width,
					// so text lines up across rows with and without images. That is 3 pixels of
					// extra indent when such a width exists and 1 pixel otherwise.
					int textIndent = 0;

					if ( imageWidth > 0 )
					{
						textIndent = EditorWithTextUIElement.interElementPadding * 3;
					}
					else
					{
						textIndent = EditorWithTextUIElement.interElementPadding;
					}

					// Set the textRect based on text align value
					if ( appData.ImageHAlign == HAlign.Left )
						textRect = 
							new Rectangle( clientRect.Left + imageWidth + textIndent,
							clientRect.Top, clientRect.Width - imageWidth - textIndent, clientRect.Height );
					else if ( appData.ImageHAlign == HAlign.Right )
						textRect = 
							new Rectangle( clientRect.Left,
							clientRect.Top, clientRect.Width - imageWidth - textIndent, clientRect.Height );
				}

				textElement.Rect = textRect;

				// Tooltips are always laid out as multiline.
				bool multiLine = this.IsToolTip || this.Owner.IsMultiLine( this.OwnerContext );

				textElement.MultiLine = multiLine;

				Size padding;

				if ( this.Owner.GetPadding( this.OwnerContext, out padding ) )
					textElement.Padding = padding;

				// Wrap text if this is a multiline control and wrapping is on
				textElement.WrapText =	this.Owner.WrapText( this.OwnerContext ) && multiLine;
				// Multiline text is forced to the top so the lines begin at the top of the
				// element.
				if ( multiLine && ( appData.TextVAlign != VAlign.Top ) )
					textElement.TextVAlign = VAlign.Top;

				bool isReadOnly = this.Owner.IsReadOnly(this.OwnerContext);

				// For combo box when MustSelectFromList is true, treat it as readonly.
				//
				bool inReadOnlyMode = ( null != this.EditorWithCombo ) && this.Owner.MustSelectFromList( this.OwnerContext );

				// We only want to set the text box rectangle when we are in 
				// edit mode and the edit element passed in is the same element
				// being edited since child elements get recreated after the first
				// measurement pass
				//
				if ( this.HighestLevelEmbeddableElement == this.Editor.ElementBeingEdited && ! inReadOnlyMode )
				{
					EditorWithText ewt = this.Editor as EditorWithText;

					if ( ewt == null )
						return;
								
					// The text box is inset by 2 pixels plus the image padding on each side. Owner
					// padding is added on the left and top, and the width loses one padding width.
					int deflate = imagePadding + 2;
				
					ewt.TextBoxRect	= new Rectangle( textRect.Left + deflate + padding.Width, textRect.Top + padding.Height,
						textRect.Width - deflate * 2 - padding.Width, textRect.Height - padding.Height );

					// While this element is being edited the text box displays the text.
					// 
					if ( ( ! ewt.IsInEditMode || ewt.ElementBeingEdited != this.HighestLevelEmbeddableElement ) &&
						this.ShouldDisplayText )
						this.ChildElements.Add( textElement );
				}
				else
				{
					// Only add the text element when the text is being displayed (in the case of a combo).
					// 
					if ( this.ShouldDisplayText )
						this.ChildElements.Add( textElement );
				}

				// We need to notify the editor that we are done generating child
				// elements in case it wants to do some work depending on their rects
				//
				editor.OnPositionChildElementsCompleted();

			}
			finally
			{
				this.inPositionChildElements = false;
			}
		}
		#endregion //PositionChildElements

		#region Enabled

		/// <summary>
		/// Gets or sets whether this element is enabled
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return this.Owner.IsEnabled( this.OwnerContext );
			}
			set
			{
				base.Enabled = value;
			}
		}

		#endregion // Enabled

		#region OnMouseDown
		/// <summary>
		/// When overriden in a derived class, provides implementation for handling
		/// the MouseDown event.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="adjustableArea">True if the adjustable area is met</param>
		/// <param name="captureMouseForElement">out member. Holds the ID of the element
		/// to capture the mouse for.</param>
		/// <returns>Returns True if the event has been handled</returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea,
			ref UIElement captureMouseForElement )
		{
			// Event handlers are raised on the topmost embeddable ancestor, not on this inner
			// element.
			EmbeddableUIElementBase highestLevelUIElement = (EmbeddableUIElementBase)this.GetAncestor( this.Editor.GetEmbeddableElementType() );

			// Set the EnteringEditFromMouseClick true if this element displays the text box when in edit mode.
			// 
			if ( this.editorWithText.DisplaysTextBoxWhenInEditMode( this ) )
				this.editorWithText.EnteringEditFromMouseClick = true;
			else
				this.editorWithText.EnteringEditFromMouseClick = false;

			// Since the editor element is being looked at directly instead of the highestLevelEmbeddableElement
			// we need to check for this event on that element.
			bool isEventHandled = false;
			
			if ( highestLevelUIElement != null )
				isEventHandled = highestLevelUIElement.RaiseMouseDownEvent(highestLevelUIElement, e, false);

			// Dereferenced without a null check, so an ancestor of the editor's element type must
			// exist.
			if ( false == highestLevelUIElement.Owner.IsEnabled(highestLevelUIElement.OwnerContext) )
				
				return base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

			if ( e.Button == MouseButtons.Left )
			{
				EditorWithText ewt = this.Editor as EditorWithText;
				
				// set the editor into edit mode if it isn't one
				if ( !this.IsInEditMode &&
					this.Owner.EnterEditModeOnClick( this.OwnerContext ) )
				{
					ewt.EnterEditMode(this.HighestLevelEmbeddableElement);					
				
					// make sure the textbox has focus
					if ( ewt.IsInEditMode &&
						this.HighestLevelEmbeddableElement == ewt.ElementBeingEdited &&
						!this.editorWithText.TextBox.Focused )
					{
						// we need to move the focus to the underlying control 
						Control ownerControl = this.HighestLevelEmbeddableElement.Owner.GetControl(this.HighestLevelEmbeddableElement.OwnerContext);
						if ( null != ownerControl )
						{
							// If focus cannot be moved to the owning control, edit mode is left
							// right away, so the editor does not stay in edit mode without focus.
							if (!ownerControl.Focus( ))
								ewt.ExitEditMode( true, true );
						}
						
					}
				}

				// Only drop down the list on a click if the editor
				// is in edit mode
				//
				if ( ewt.IsInEditMode )
				{
					// A list-only combo drops down on a left click once it is in edit mode.
					if ( this.EditorWithCombo != null &&
						this.Owner.MustSelectFromList( this.OwnerContext ) )
						this.Editor.DropDown();
				}

				return isEventHandled;
			}
			else
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}
		#endregion // OnMouseDown

		#region OnDoubleClick

		/// <summary>
		/// Called when the element is double-clicked.
		/// </summary>		
		/// <param name="adjustableArea"></param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			this.RaiseDoubleClickEvent( this, false );

			// Call the base class's version after raising the events 
			base.OnDoubleClick( adjustableArea );
		}

		#endregion OnDoubleClick

		#region BorderStyle

		/// <summary>
		/// Resolves and returns the border style of this element based on what's being drawn
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Only the topmost embeddable element draws a border; nested elements never do.
				if ( this.HighestLevelEmbeddableElement != this )
					return UIElementBorderStyle.None;

				EmbeddableElementDisplayStyle displayStyle = this.Owner.GetDisplayStyle( this.OwnerContext );

				DefaultableBoolean isActive = this.Owner.DrawAsActive( OwnerContext );

				if ( isActive == DefaultableBoolean.True )
				{
					if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
						return UIElementBorderStyle.Inset;

					// use solid for OfficeXp style
					if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP )
						return UIElementBorderStyle.Solid;
				}
				else if (isActive == DefaultableBoolean.False )
					return UIElementBorderStyle.None;

				bool hotTracking = this.Owner.IsHotTrackingEnabled(this.OwnerContext);

				// handle WindowsDefault mode by just letting the
				// underlying control draw itself
				//
				if ( EmbeddableElementDisplayStyle.WindowsDefault == displayStyle )
				{
					if ( ! this.DrawOuterBorders )
						return UIElementBorderStyle.None;

					UIElementBorderStyle borderStyle;

					if ( this.Owner.GetBorderStyle(this.OwnerContext, out borderStyle ) )
						return borderStyle;
				}
				else if ( displayStyle == EmbeddableElementDisplayStyle.Office2000 )
				{
					// check to see if the editor is visible or is in edit mode
					// and return inset if so
					if ( (this.mouseOver && hotTracking) ||
						this.Editor.IsInEditMode )
						return UIElementBorderStyle.Inset;
					
					return UIElementBorderStyle.None;
				}
				else if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP )
				{					
					// check to see if the editor is visible or is in edit mode
					// and return solid if so
					//
					if ( (this.mouseOver && hotTracking) ||
						this.Editor.IsInEditMode )
						return UIElementBorderStyle.Solid;

					return UIElementBorderStyle.None;
				}

				return UIElementBorderStyle.None;

			}

			// The setter is ignored; the border style is always worked out in the getter.
			set
			{
			}
		}
		#endregion // BorderStyle

		#region HighestLevelEmbeddableElement

		internal EmbeddableUIElementBase HighestLevelEmbeddableElement
		{
			get
			{
				return this.GetAncestor( this.Editor.GetEmbeddableElementType() ) as EmbeddableUIElementBase;
			}
		}

		#endregion HighestLevelEmbeddableElement

		#region GetImage

		internal Image GetImage( string text, AppearanceData appData )
		{
			// Center align value overrides image.
			// 
			if ( this.IsInEditMode && appData.ImageHAlign == HAlign.Center )
				return null;

			// Without a value list the image comes only from the appearance.
			IValueList valueList = this.editorWithText.GetValueList( this );

			if ( valueList == null )
				return this.GetImageFromAppearanceData( ref appData );

			// Check to see if the section contains any images.  If it doesn't
			// we return the image regardless since the image element should
			// always be added.
			//
			if ( !valueList.ShouldDisplayImage )
				return null;

			int imageIndex = -1;

			if ( this.IsInEditMode )
				imageIndex = valueList.SelectedItemIndex;
			else
			{
				object selectedData = this.Owner.GetEditorContext( this.OwnerContext );

				// Outside edit mode the owner's editor context caches the last resolved item
				// index, which is stored again at the end of this method.
				if ( selectedData is int )
					imageIndex = (int) selectedData;
			}

			AppearancePropFlags requestedProps = AppearancePropFlags.Image;

			if ( imageIndex > -1 )
			{
				valueList.ResolveItemAppearance( imageIndex, ref appData, ref requestedProps );

				return this.GetImageFromAppearanceData( ref appData );
			}

			// The appearance image is kept as a fallback before appData is reused for the
			// item-level lookup.
			Image defaultImage = this.GetImageFromAppearanceData( ref appData );
	
			// Next try getting the image from the data list.  This is either in edit mode or 
			// embedded in a cell.  We shouldn't get images when we are dropped down.
			//

			// Make sure the image is null since appData is reused when we
			// try and retreive the image from the item level
			//
			appData.Image = null;
			Image image = null;
				
			if ( valueList.ShouldDisplayText )
			{
				imageIndex = -1;

				valueList.GetValue( text, ref imageIndex );

				if ( imageIndex > -1 )
				{
					valueList.ResolveItemAppearance( imageIndex, ref appData, ref requestedProps );
					
					if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
						image = this.GetImageFromAppearanceData( ref appData );	
				}
			}
			else if ( this.IsInEditMode )
			{
				valueList.ResolveItemAppearance( valueList.SelectedItemIndex, ref appData, ref requestedProps );

				if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
					image = this.GetImageFromAppearanceData( ref appData );	

			}
			else
			{
				// If we are not editing then get the text based on the value of the text
				// editor.  This way, if we are doing updating things like auto-append, we
				// update the image as well.
				//
				imageIndex = -1;
				object value = this.Owner.GetValue(this.OwnerContext);

				valueList.GetText( value, ref imageIndex );

				if ( imageIndex > -1 )
				{
					valueList.ResolveItemAppearance( imageIndex, ref appData, ref requestedProps );
					
					if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
						image = this.GetImageFromAppearanceData( ref appData );	
				}
			}

			// The resolved item index is written back to the owner so later calls can reuse it
			// without looking the item up again.
			if ( imageIndex > -1 )
				this.Owner.SetEditorContext( this.OwnerContext, imageIndex );

			if ( image == null )
				image = defaultImage;

			return image;
		}

		#region GetImageFromAppearanceData
		internal Image GetImageFromAppearanceData( ref AppearanceData appData )
		{
			if ( !appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
				return null;

			// The appearance image may be an Image itself, or a reference resolved through the
			// owner's image list.
			if ( appData.Image is Image )
				return appData.Image as Image;
			else
			{
				if ( null == this.HighestLevelEmbeddableElement ||
					null == this.HighestLevelEmbeddableElement.Owner )
					return null;

				ImageList imageList = this.HighestLevelEmbeddableElement.Owner.GetImageList( this.OwnerContext );
								
				return appData.GetImage( imageList );
			}
		}
		#endregion GetImageFromAppearanceData

		#endregion GetImage

		#region IsInEditMode
		internal bool IsInEditMode
		{
			get
			{
				return this.Editor.IsInEditMode &&
					this.HighestLevelEmbeddableElement == this.Editor.ElementBeingEdited;
			}
		}
		#endregion IsInEditMode

		#region ShouldDisplayText
		internal bool ShouldDisplayText
		{
			get
			{
				EditorWithCombo ewc = this.EditorWithCombo;

				if ( ewc == null )
					return true;

				IValueList valueList = null;
				
				// Use the one from the editor if we can
				if ( this.IsInEditMode )
					valueList = ewc.ValueList;
				else
					valueList = this.Owner.GetValueList( this.OwnerContext );

				if ( valueList == null )
					return true;

				return valueList.ShouldDisplayText;
			}
		}
		#endregion ShouldDisplayText

		#region GetLargestImageWidth
        internal int GetLargestImageWidth()
        {
            System.Drawing.Size imageSize = System.Drawing.Size.Empty;

			// Returns 0 when there is no list, the list shows no images, or no item has a usable
			// image.
			IValueList valueList = this.Owner.GetValueList(this.OwnerContext);

			if (valueList == null || !valueList.ShouldDisplayImage )
				return 0;
			
			if ( valueList is ValueList )
			{
				ValueList vl = (ValueList)valueList;

				// If none of the items have images, immediately return.
				if ( !vl.ItemHasImages )
					return 0;
			}

			int itemCount = valueList.ItemCount;

			ValueList vList = valueList as ValueList;

			// Don't count the items of the MRU list.
			//
			if ( null != vList && null != vList.MRUListProvider && null != vList.MRUListProvider.MRUList )
				itemCount -= vList.MRUListProvider.MRUList.Count;

			Image image = null;
			int largestWidth = 0;

			for ( int i = 0; i < itemCount; i++ )
			{
				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags requestedProps = AppearancePropFlags.Image;
				valueList.ResolveItemAppearance( i, ref appData, ref requestedProps );

				image = this.GetImageFromAppearanceData( ref appData );

				// We only need to get the largest width out of the images that are valid and not
				// from all the images.
				//
				if ( null != image )
				{
					this.GetImageSize( image, out imageSize );
					largestWidth = Math.Max( largestWidth, imageSize.Width );
				}				
			}

			// If none of the images were valid, return 0 for the largest width.
			//
			if ( largestWidth == 0 )
				return largestWidth;

			if (this.Owner.GetSizeOfImages( this.OwnerContext, out imageSize ) )
			{
				// When the owner fixes the image size, that width is used but capped at the client
				// height. For example, a 32-pixel width in an 18-pixel-high element gives 18.
				imageSize.Width = Math.Min( this.ClientRect.Height, imageSize.Width );
				return imageSize.Width;
			}

			return Math.Max(largestWidth, imageSize.Width );
		}		
		#endregion //GetLargestImageWidth

		#region MouseOver
		/// <summary>
		/// Called when the mouse pointer enters this element
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			this.mouseOver = true;

			base.OnMouseEnter();

			this.Invalidate();
		}
		/// <summary>
		/// Called when the mouse pointer leaves this element
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;

			base.OnMouseLeave();

			this.Invalidate();
		}
		#endregion //MouseOver

		#region EditorWithCombo
		/// <summary>
		/// Gets the EditorWithCombo.
		/// </summary>
		internal EditorWithCombo EditorWithCombo
		{
			get
			{
				return this.Editor as EditorWithCombo;
			}
		}
		#endregion //EditorWithCombo

		#region DrawTextSelected
		/// <summary>
		/// Returns the info whether to display the text as selected text or not.
		/// </summary>
		internal bool ShouldDrawTextSelected
		{
			get
			{
				EditorWithCombo ewc = this.EditorWithCombo;
				
				if ( null == ewc )
					return false;

				if ( ewc.IsDroppedDown )
					return false;

				// Check to see if the combo is in 'drop down list' mode
				//
				if ( UltraComboStyle.DropDownList == ewc.DropDownStyle )
					return false;

				return true;
			}
		}
		#endregion //DrawTextSelected

		#region DisplayStyle
		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				return this.Owner.GetDisplayStyle( this.OwnerContext );
			}
		}
		#endregion // DisplayStyle

		#region ClientRect

		internal Rectangle ClientRect
		{
			get
			{
				// If this is combo based element then
				// it was laid out by the owning control so just use our
				// current rect
				//
				if ( null != this.EditorWithCombo )
					return this.Rect;

				if ( this.DisplayStyle == EmbeddableElementDisplayStyle.WindowsDefault )
					return this.RectInsideBorders;
				
				Rectangle clientRect = Rect;

				// Office XP removes 1 pixel from each side and Office 2000 removes 2, which
				// matches their border widths.
				if (this.DisplayStyle == EmbeddableElementDisplayStyle.OfficeXP)
					clientRect.Inflate(-1,-1);
				else if (this.DisplayStyle == EmbeddableElementDisplayStyle.Office2000)
					clientRect.Inflate(-2,-2);

				return clientRect;
			}
		}
		#endregion //ClientRect	

		#region IsDataFullyVisible

		/// <summary>
		/// Returns true if all the element's data is fully visible (not clipped)
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				EditorWithTextDisplayTextUIElement textElem = 
					this.GetDescendant(typeof(EditorWithTextDisplayTextUIElement)) as EditorWithTextDisplayTextUIElement;

				if ( textElem == null )
					return false;

				// Null text counts as fully visible. Otherwise all characters must have been
				// rendered, which relies on TrackCharactersRendered being set during layout.
				if ( textElem.Text == null )
					return true;

				return textElem.CharactersRendered >= textElem.Text.Length;
			}
		}

		#endregion // IsDataFullyVisible

		#region DrawTheme
		/// <summary>
		/// Called by DrawBorders to see whether the element has been 
		/// drawn using a visual style
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme( 
			ref UIElementDrawParams drawParams )
		{
			UltraControlBase ultraControl = this.Control as UltraControlBase;

			if( ultraControl == null ||
				!ultraControl.SupportThemes )
				return false;

			// Only draw it if it is the HighestLevelEmbeddableElement element
			//
			if ( this.HighestLevelEmbeddableElement != this )
				return false;

			if ( ! this.DrawOuterBorders )
				return false;

			// Only draw themes under the default display style.
			//
			if ( this.DisplayStyle != EmbeddableElementDisplayStyle.WindowsDefault )
				return false;

			ThemedEdit.EditState editState = ThemedEdit.EditState.Normal;

			if (this.Owner.IsReadOnly( this.OwnerContext) )
				editState = ThemedEdit.EditState.ReadOnly;

			// Disabled overrides read-only when both apply.
			if ( !this.Owner.IsEnabled( this.OwnerContext) )
				editState = ThemedEdit.EditState.Disabled;

			return XPThemes.Edit.DrawEditArea( editState,
											  ref drawParams, 
											  this.Rect,
											  drawParams.InvalidRect );
		}
		
		#endregion // DrawTheme
	}
}
