using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// The base pseudo-element which serves as the main container for a UIElement-based
    /// incell editor styled in the style of an EditorWithText.
    /// </summary>
    /// <remarks>
    /// <p>
    /// This pseudo-element serves as a container for various other pseudo-elements and is set
    /// up within an EmbeddableUIElementBase parent element so that it can coexist with other
    /// elements in embeddable contexts.
    /// </p>
    /// </remarks>
    public class EditorWithTextAndDropDownUIElementBase : EmbeddableUIElementBase, ISupportsActiveBorders
    {
        #region Private Vars

        private bool mouseOver = false;

        #endregion //Private Vars

        #region Nested Types
		
        /// <summary>
        /// Used internally when positioning child elements. This indicates which phase of positioning
        /// we are in.
        /// </summary>
        protected enum ChildElementPhase
        {
            /// <summary>
            /// Before editing elements are positioned.
            /// </summary>
            BeforeEditElements,
            /// <summary>
            /// After editing elements are positioned.
            /// </summary>
            AfterEditElements,
            /// <summary>
            /// Before the text element is positioned.
            /// </summary>
            BeforeTextElement,
            /// <summary>
            /// After the text element is positioned.
            /// </summary>
            AfterTextElement,
        }
        #endregion //Nested Types	
        #region Constructor

        /// <summary>
        /// Constructor for EditorWithTextAndDropDownUIElementBase
        /// </summary>
        /// <param name="parentElement">The parent element</param>
        /// <param name="owner">The IEmbeddableEditor owner</param>
        /// <param name="editor">The EmbeddableEditorBase editor</param>
		/// <param name="ownerContext">Context on the owner</param>
        /// <param name="includeEditElements">Indicates whether the element should include the edit elements (e.g. spin buttons, dropdown buttons, ect)</param>
        /// <param name="reserveSpaceForEditElements">Indicates whether space should be reserved for edit elements even if not currently displayed</param>
        /// <param name="drawOuterBorders">If true then outer borders (the borders around the edit area not including lines that separate the text from the buttons) will be drawn</param>
        /// <param name="isToolTip">True if the element is being placed inside a tooltip</param>
		public EditorWithTextAndDropDownUIElementBase( UIElement parentElement, EmbeddableEditorOwnerBase owner, 
														EmbeddableEditorBase editor,  object ownerContext, 
														bool includeEditElements, bool reserveSpaceForEditElements, 
														bool drawOuterBorders, bool isToolTip)
            : base(parentElement, owner, editor, 
									ownerContext, includeEditElements, reserveSpaceForEditElements, 
									drawOuterBorders, isToolTip)
		{
		} 

        /// <summary>
        /// True if we are in the process of positioning child elements
        /// </summary>
        private bool inPositionChildElements;

        /// <summary>
        /// Called when the element is about to be drawn. If we are not in the process
        /// of PositionChildElements then ask the child elements to position themselves
        /// again
        /// </summary>
        protected override void OnBeforeDraw()
        {
            // Outside of layout, the child elements are re-dirtied before every draw. This lets
            // the button and text rects follow changes in display style, mouse-over and edit mode.
            if ( !this.inPositionChildElements )
                this.DirtyChildElements( false );

            base.OnBeforeDraw();
        }
        #endregion //Constructor		
        #region Properties

        #region EditorWithText

        /// <summary>
        /// Strongly typed access to the Editor property. This returns null if the Editor property
        /// is not of type EditorWithText
        /// </summary>
		protected EditorWithText EditorWithText
		{
			get
			{
				return this.Editor as EditorWithText;
			}
		}
		#endregion //EditorWithText

        #region BorderStyle

        /// <summary>
        /// Returns the border style to use.
        /// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{		
                EmbeddableElementDisplayStyle style = this.Owner.GetDisplayStyle(this.OwnerContext);

                DefaultableBoolean asActive = this.Owner.DrawAsActive ( this.OwnerContext );

                // An explicit DrawAsActive setting overrides hot tracking and edit mode. False
                // always means no border. True forces Office2000 to Inset and OfficeXP to Solid.
                // With True and any other style, evaluation falls through to the normal rules
                // below.
                if (asActive == DefaultableBoolean.True)
                {
                    if (style == EmbeddableElementDisplayStyle.Office2000)
                        return UIElementBorderStyle.Inset;
                    else if (style == EmbeddableElementDisplayStyle.OfficeXP)
                        return UIElementBorderStyle.Solid;
                }
                else if (asActive == DefaultableBoolean.False)
                    return UIElementBorderStyle.None;

                bool isHotTrackingEnabled = this.Owner.IsHotTrackingEnabled(this.OwnerContext);


                if (EmbeddableElementDisplayStyle.Standard == style)
                {
                    // In Standard style, the owner's own border style is used when it supplies
                    // one. Inset is the fallback. If outer borders are turned off, no border is
                    // drawn at all.
                    if (!this.DrawOuterBorders)
                        return UIElementBorderStyle.None;

                    UIElementBorderStyle borderStyle;

                    if (this.Owner.GetBorderStyle(this.OwnerContext, out borderStyle))
                        return borderStyle;

                    return UIElementBorderStyle.Inset;
                }
                else if (EmbeddableElementDisplayStyle.Office2000 == style)
                {
                    // Office styles show a border only while the mouse is over the element with
                    // hot tracking on, or while the editor is in edit mode. Otherwise the element
                    // is borderless.
                    if ((this.mouseOver && isHotTrackingEnabled) || this.Editor.IsInEditMode)
                        return UIElementBorderStyle.Inset;
                    else
                        return UIElementBorderStyle.None;
                }
                else if (EmbeddableElementDisplayStyle.OfficeXP == style)
                {
                    if ((this.mouseOver && isHotTrackingEnabled) || this.Editor.IsInEditMode)
                        return UIElementBorderStyle.Solid;
                    else
                        return UIElementBorderStyle.None;
                }
                else
                    return UIElementBorderStyle.None;

			}
			// The getter computes the border style, so assigned values are ignored.
			set
			{
				// not used
			}
		}

		#endregion //BorderStyle
		
        #region Enabled

        /// <summary>
        /// Gets/sets the enabled state of the element. Get returns the enabled state as
        /// determined by the owner whereas set passes the value on to the base element.
        /// </summary>
		public override bool Enabled
		{
			get
			{
				// just return the state of the owner
				//
				return this.Owner.IsEnabled( this.OwnerContext );
			}
			set
			{
				base.Enabled = value;
			}
		}
		#endregion //Enabled
		
        #region IsDataFullyVisible

        /// <summary>
        /// Returns true if all of the text in the edit area is fully visible. If there is not enough space to show
        /// all of the text (e.g. for multi-line editors) this will return false.
        /// </summary>
        public override bool IsDataFullyVisible
        {
            get
            {
                // Returns false when no text element exists yet, for example before the first
                // layout.
                EditorWithTextUIElement textElement = this.GetDescendant(typeof(EditorWithTextUIElement)) as EditorWithTextUIElement;

                if (null == textElement)
                    return false;

                return textElement.IsDataFullyVisible;
            }
        } 
        #endregion //IsDataFullyVisible

		#endregion //Properties
		
        #region Methods

        #region InitAppearance

        /// <summary>
        /// This method is used to initialize the element's appearance. It starts by asking the 
        /// owner for its appearance and then if no appearance is applied it asks the owner's 
        /// editor object to apply the appropriate default appearance.
        /// </summary>
        /// <param name="appearance">The AppearanceData structure to be initialized with the element's appearance.</param>
        /// <param name="requestedPropFlags">The flags indicating which appearance properties are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
        {
            // OfficeXP forces the border colour to the system highlight colour. The flag is then
            // cleared, so the owner's appearance cannot override it.
            if (EmbeddableElementDisplayStyle.OfficeXP == this.DisplayStyle)
            {
                appearance.BorderColor = SystemColors.Highlight;
                requestedPropFlags &= ~AppearancePropFlags.BorderColor;
            }

            // The editor's default appearance is applied only when the owner resolves nothing.
            // EditorWithText is null unless the Editor is an EditorWithText.
            if (!this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Text, this.IsHotTracking))
            {
                this.EditorWithText.ApplyDefaultAppearance(ref appearance, ref requestedPropFlags);
            }
        }
        #endregion //InitAppearance

        #region CreateDropDownButton

        /// <summary>
        /// Creates or recycles a pseudo-element which represents the drop down button
        /// </summary>
        /// <param name="oldElements">Element collection containing old child elements</param>
        protected virtual EditorWithTextBaseDropDownButtonUIElement CreateDropDownButton(UIElementsCollection oldElements)
		{
            // Recycles an existing button from the old children, so its state is kept across
            // layouts. A new button is created only when there is none to reuse.
            EditorWithTextBaseDropDownButtonUIElement button = (EditorWithTextBaseDropDownButtonUIElement)UIElement.ExtractExistingElement(oldElements, typeof(EditorWithTextBaseDropDownButtonUIElement), true);

            if (null == button)
                button = new EditorWithTextBaseDropDownButtonUIElement(this);

            return button;
		}
		#endregion //CreateDropDownButton

        #region PositionChildElements

        /// <summary>
        /// Creates and positions child elements.
        /// </summary>
		protected override void PositionChildElements()
		{
            try
            {
                // OnBeforeDraw reads this flag. It stops drawing from dirtying the child elements
                // while they are being built. The finally block clears it, even if positioning
                // throws.
                this.inPositionChildElements = true;

                UIElementsCollection oldElements = this.childElementsCollection;
                bool invokePositionElements = this.InvokePositionElements;

                System.Drawing.Rectangle rect = this.RectInsideBorders;
                System.Drawing.Rectangle totalWorkRect = rect;

                EmbeddableElementDisplayStyle style = this.DisplayStyle;

                // Dropping the collection makes every child get added again below. Old children
                // are reachable only through oldElements, so they can be recycled by type.
                if ( this.childElementsCollection != null )
                    this.childElementsCollection = null;

                // Office2000 gets a 2-pixel inset and OfficeXP gets 1. Standard and any other
                // style get 0, so the button spans the full border rect in those styles.
                int borderInflate = 0;

                // The border inflate only applies when the display style is an Office style
                //
                if (EmbeddableElementDisplayStyle.Office2000 == style)
                    borderInflate = 2;
                else if (EmbeddableElementDisplayStyle.OfficeXP == style)
                    borderInflate = 1;

                bool includeEditElements = this.IncludeEditElements;
                bool reserveSpaceForEditElements = this.ReserveSpaceForEditElements;

                // Give derived classes a chance to position elements
                //
                if ( invokePositionElements )
                    rect = this.PositionElements( rect, ChildElementPhase.BeforeEditElements, oldElements );

                // carve space our for the drop down button only if one is needed or one has been displayed
                // in the past
                //
                if ( includeEditElements || reserveSpaceForEditElements )
                {
                    bool buttonOnLeft = (this.ButtonAlignment == Infragistics.Win.ButtonAlignment.Left);

                    int buttonWidth = EditorWithTextBaseDropDownButtonUIElement.GetButtonWidth(style);
                    Rectangle buttonRect = Rectangle.Empty;

                    // Standard style carves the button out of the work rect, using the rect's full
                    // height. The width shrinks by the full button width, and the text area moves
                    // right when the button is on the left.
                    if (DisplayStyle == EmbeddableElementDisplayStyle.Standard)
                    {
                        int buttonLeft = rect.Right - buttonWidth;

                        if (buttonOnLeft)
                            buttonLeft = rect.Left;

                        // get a rect for the button and then shrink the work rect (preserve borders)
                        //
                        buttonRect = new Rectangle(buttonLeft, rect.Top, buttonWidth, rect.Height);

                        rect.Width -= buttonWidth;

                        if (buttonOnLeft)
                            rect.X += buttonWidth;
                    }
                    else if ((style == EmbeddableElementDisplayStyle.OfficeXP) || (style == EmbeddableElementDisplayStyle.Office2000))
                    {
                        // Button placement depends on whether the BeforeEditElements phase took
                        // any height. If the work rect still spans the full inner height, the
                        // button is placed against the outer Rect, inset by borderInflate, so it
                        // sits over the Office-style border. For example, with OfficeXP (inflate
                        // 1), Rect 0,0,100,20 and a right-aligned button of width w, the button is
                        // at x = 99 - w, y = 1, height 18.
                        if (rect.Top == totalWorkRect.Top && rect.Bottom == totalWorkRect.Bottom)
                        {
                            Rectangle rectBorders = this.Rect;

                            int buttonLeft = buttonOnLeft ? (rectBorders.Left + borderInflate) : (rectBorders.Right - buttonWidth - borderInflate);
                            buttonRect = new Rectangle(buttonLeft, rectBorders.Top + borderInflate, buttonWidth, rectBorders.Height - borderInflate * 2);
                            // Only the part of the button that overlaps the inner work rect is
                            // taken off the text area. The part that lies over the border costs
                            // the text nothing.
                            Rectangle intersectRect = Rectangle.Intersect(buttonRect, rect);

                            rect.Width -= intersectRect.Width;

                            if (buttonOnLeft)
                                rect.X += intersectRect.Width;
                        }
                        else
                        {
                            // if we are not occupying the entire element because of the before and after edit 
                            // elements then carve button rect out of the remaining rect.
                            //
                            int buttonLeft = rect.Right - buttonWidth;

                            if (buttonOnLeft)
                                buttonLeft = rect.Left;

                            // get a rect for the button and then shrink the work rect (preserve borders)
                            //
                            buttonRect = new Rectangle(buttonLeft, rect.Top, buttonWidth, rect.Height);

                            rect.Width -= buttonWidth;

                            if (buttonOnLeft)
                                rect.X += buttonWidth;
                        }
                    }

                    // The button element is only added when edit elements are included. Without
                    // them, its space stays empty.
                    if (includeEditElements)
                    {
                        EditorWithTextBaseDropDownButtonUIElement button = this.CreateDropDownButton(oldElements);

                        // Covers an override of CreateDropDownButton that returns null.
                        if (null == button)
                            button = new EditorWithTextBaseDropDownButtonUIElement(this);
                        
                        button.Rect = buttonRect;
                        
                        this.ChildElements.Add(button);
                    }
                }

				if ( invokePositionElements )
                    rect = this.PositionElements( rect, ChildElementPhase.AfterEditElements, oldElements );

				if ( invokePositionElements )
					rect = this.PositionElements( rect, ChildElementPhase.BeforeTextElement, oldElements );

				// recycle or create a UIElement to hold the text
				//
                EditorWithTextUIElement textElement = (EditorWithTextUIElement)UIElement.ExtractExistingElement(oldElements, typeof(EditorWithTextUIElement), true);

                if (null == textElement)
                    textElement = new EditorWithTextUIElement(this, this.Owner, this.Editor, this.OwnerContext, this.IncludeEditElements, this.ReserveSpaceForEditElements, this.DrawOuterBorders, this.IsToolTip);
                else
                    textElement.Initialize(this.Owner, this.Editor, this.OwnerContext, this.IncludeEditElements, this.ReserveSpaceForEditElements, this.DrawOuterBorders, this.IsToolTip);

                // In an embeddable cell for example, the Office 2000 or Office XP border is
                // suppose to be right around the text because the whole element may not 
                // necessarily fit inside the cell. So don't shift the text element by one pixel.
                // 
                if (EmbeddableElementDisplayStyle.Standard == style)
                {
                    // The Standard style pushes the text one pixel to the right and makes it one
                    // pixel narrower. This gap keeps the text off the border line drawn around the
                    // text area.
                    rect.X += 1;
                    rect.Width -= 1;
                }

                textElement.Rect = rect;

				this.ChildElements.Add( textElement );

				// The returned rect from this last phase is not used afterwards.
				if ( invokePositionElements )
					rect = this.PositionElements( rect, ChildElementPhase.AfterTextElement, oldElements );
            }
            finally
            {
                this.inPositionChildElements = false;
            }
		}
		#endregion //PositionChildElements

        #region PositionElements

        /// <summary>
        /// Called during PositionChildElements, this method gives derived
        /// implementation a chance to position additional elements before
        /// and after the drop down button and edit text elements.
        /// </summary>
        /// <param name="workRect">The remaining available space in the element.</param>
        /// <param name="phase">Indicates current positioning phase.</param>
        /// <param name="oldElements">Element collection containing old child elements</param>
        /// <returns>The remaining available space in the element. Implementations that do not position child elements should just return workRect without modifying it.</returns>
        protected virtual Rectangle PositionElements(Rectangle workRect, ChildElementPhase phase, UIElementsCollection oldElements)
		{
			return workRect;
		} 
		#endregion //PositionElements		
		
        #region ApplyDefaultButtonAppearance

        /// <summary>
        /// Called to apply the default button appearance. By default this method asks the editor
        /// to apply the button appearance via <see cref="EmbeddableEditorBase.ApplyDefaultButtonAppearance(EmbeddableUIElementBase,ref AppearanceData,ref AppearancePropFlags)"/>
        /// </summary>
        /// <param name="appData">An <see cref="AppearanceData"/> structure that is to be initialized</param>
        /// <param name="requestedProps">A combination of flags from the <see cref="AppearancePropFlags"/> enum. It indicates which properties on the AppearanceData structure are neeeded, this way when another 
        /// appearance object is resolved it need not resolve properties that are not going to be needed. This parameter is passed by reference so the flags can be turned off when a given property has been resolved and no further resolution is necessary.</param>
        protected virtual void ApplyDefaultButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			// Only editors derived from EditorWithTextAndDropDownBase provide a default button
			// appearance. For any other editor, the appearance is left unchanged.
			if ( this.Editor is EditorWithTextAndDropDownBase )
				((EditorWithTextAndDropDownBase)this.Editor).ApplyDefaultButtonAppearance( ref appData, ref requestedProps );
		}
		#endregion // ApplyDefaultButtonAppearance

        #region InvokePositionElements

        /// <summary>
        /// Used to indicate whether derived implementations need to participate when
        /// child elements are positioned. If this returns false, PositionElements will
        /// not get called.
        /// </summary>
        protected virtual bool InvokePositionElements
        {
            get
            {
                // False by default, so the four PositionElements phases are skipped unless a
                // derived class opts in.
                return false;
            }
        }
        #endregion //InvokePositionElements
		
        #region OnMouseEnter

        /// <summary>
        /// Called when mouse enters the element.
        /// </summary>
		protected internal override void OnMouseEnter()
		{
			this.mouseOver = true;
			base.OnMouseEnter ();

			// Borders depend on mouseOver, so layout is refreshed on enter and on leave.
			this.DirtyChildElements();
		}
		#endregion //OnMouseEnter

        #region OnMouseLeave

        /// <summary>
        /// Called when mouse leaves the element.
        /// </summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;
			base.OnMouseLeave ();
			this.DirtyChildElements();
		}
		#endregion //OnMouseLeave

        #region DrawTheme

        /// <summary>
        /// Allows the UI element to draw its background and borders using windows theme. If it doesn't support themes or 
        /// themes are disabled or it doesn't want to draw its background using themes AND/OR if the information
        /// is not available to draw using theme, then it should return false, so the element can draw through non-theme 
        /// mechanism.
        /// </summary>
        /// <param name="drawParams">Draw parameters</param>
        /// <returns>True if using themes</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
            UltraControlBase ultraControl = this.Control as UltraControlBase;
            // Themed drawing is used only on an UltraControlBase with themes on, in Standard
            // style, with outer borders drawn. In every other case the non-theme path draws.
            if ( null == ultraControl || !ultraControl.SupportThemes )
                return false;

            if ( this.DisplayStyle != EmbeddableElementDisplayStyle.Standard )
                return false;

            if ( !this.DrawOuterBorders )
                return false;

			ThemedEdit.EditState state = ThemedEdit.EditState.Normal;

			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
				state = ThemedEdit.EditState.ReadOnly;

			// Disabled is checked after ReadOnly, so it wins when both apply.
			if ( !this.Owner.IsEnabled( this.OwnerContext ) )
				state = ThemedEdit.EditState.Disabled;

            return XPThemes.Edit.DrawEditArea( state, ref drawParams, this.Rect, drawParams.InvalidRect );
		}
		#endregion //DrawTheme

        #region ButtonAlignment

        /// <summary>
        /// Determines if the button should be on the left or right side of the element.
        /// </summary>
		protected internal virtual ButtonAlignment ButtonAlignment
		{
			get
			{
				if ( this.Editor is EditorWithTextAndDropDownBase )
					return ((EditorWithTextAndDropDownBase)this.Editor).ButtonAlignment;

				// Editors that do not derive from EditorWithTextAndDropDownBase always put the
				// button on the right.
				return Infragistics.Win.ButtonAlignment.Right;
			}
		}
        #endregion //ButtonAlignment

        #region ISupportsActiveBorders Implementation

        EmbeddableElementDisplayStyle ISupportsActiveBorders.DisplayStyle
        { 
            get { return this.DisplayStyle; } 
        }

        bool ISupportsActiveBorders.IsMouseOver
        {
            get { return this.IsMouseOver; }
        }

        System.Drawing.Color ISupportsActiveBorders.BackColor
        {
            get { return this.GetBackColor(); }
        }

        void ISupportsActiveBorders.ResolveButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            // Button appearance comes from the owner's Button area first. The default button
            // appearance applies only if the owner resolves nothing.
            if (!this.Owner.ResolveAppearance(this.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.Button, this.IsHotTracking))
            {
                ApplyDefaultButtonAppearance(ref appData, ref requestedProps);
            }
        }
        #endregion // ISupportsActiveBorders Implementation

        /// <summary>
        /// This property returns the EmbeddableElementDisplayStyle for this element.
        /// </summary>
        internal EmbeddableElementDisplayStyle DisplayStyle
        {
            get 
            {
                return this.Owner.GetDisplayStyle(this.OwnerContext);
            }
        }

        internal bool IsMouseOver
        {
            get { return this.mouseOver; }
        }

        internal System.Drawing.Color GetBackColor()
        {
            // Resolves the full render appearance just to read BackColor. This includes the
            // OfficeXP border colour override and the owner's and editor's defaults.
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags flags = AppearancePropFlags.AllRender;
            this.InitAppearance(ref appData, ref flags);

            return appData.BackColor;
        }

        #endregion //Methods
	}
}
