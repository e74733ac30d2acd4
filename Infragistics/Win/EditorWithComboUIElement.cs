/*
 * Specializes the text-and-dropdown editor element for a combo editor. It keeps a typed reference
 * to the editor, creates or reuses the combo drop-down button during layout, and turns the current
 * value into display text through a value list. Button alignment and default button appearance are
 * forwarded to the editor. When the value is null or the list yields no text, the owner's null
 * text is shown instead.
 */
using Infragistics.Shared;
using Infragistics.Win;
using System.Windows.Forms;


namespace Infragistics.Win
{
	/// <summary>
	/// UIElement for the EditorWithCombo.
	/// </summary>
	public class EditorWithComboUIElement : EditorWithTextAndDropDownUIElementBase
	{		
		#region Constructor

		/// <summary>
		/// The same editor handed to the base constructor, kept with its combo type so combo
		/// members can be reached without a cast.
		/// </summary>
		private EditorWithCombo editorWithCombo = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public EditorWithComboUIElement( UIElement parentElement,
            EmbeddableEditorOwnerBase owner,
			EditorWithCombo editor,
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
			this.editorWithCombo = editor;
		}

		#endregion //Constructor

		#region CreateDropDownButton

		/// <summary>
		/// Creates a drop-down button 
		/// </summary>
		/// <param name="oldElements">UIElementsCollection used to re-use existing buttons</param>
		/// <returns>Newly Created drop-down button UIElement</returns>
		protected override EditorWithTextBaseDropDownButtonUIElement CreateDropDownButton( UIElementsCollection oldElements )
		{
			// A combo button left from the previous layout is reused when present; a new one is
			// created only when none is found.
			EditorWithComboDropDownButtonUIElement dropDownButtonElement = (EditorWithComboDropDownButtonUIElement) UIElement.ExtractExistingElement( oldElements, typeof( EditorWithComboDropDownButtonUIElement ), true );

			if ( null == dropDownButtonElement )
			{
				dropDownButtonElement = new EditorWithComboDropDownButtonUIElement( this );	
			}

			return dropDownButtonElement;

		}

		#endregion //CreateDropDownButton

		#region GetSelectedItemText

		internal string GetSelectedItemText()
		{
			string selectedItemText = string.Empty;
			string nullText = string.Empty;
			// The null text is fetched first because it serves both fallback returns below.
			this.Owner.GetNullText( this.OwnerContext, out nullText );

			if ( this.editorWithCombo.Value == null )
				return nullText;

			// While this element is being edited, the editor's own value list is used; otherwise
			// the owner supplies the list for this context.
			IValueList selectedItemList = null;

			// Use the one from the editor if we can
			if ( this == this.Editor.ElementBeingEdited )
				selectedItemList = this.editorWithCombo.ValueList;
			else
				selectedItemList = this.Owner.GetValueList( this.OwnerContext );

			// The selected index is passed by ref to GetText, which may change it; the result is
			// not read afterward.
			int index = selectedItemList.SelectedItemIndex;

			selectedItemText = selectedItemList.GetText( this.editorWithCombo.Value, ref index );

			// A null result means no text was found for the value, so the null text is shown
			// instead.
			if ( selectedItemText == null )
				return nullText;

			return selectedItemText;
		}

		#endregion // GetSelectedItemText

        #region ButtonAlignment

        protected internal override ButtonAlignment ButtonAlignment
        {
            get { return this.editorWithCombo.ButtonAlignment; }
        }

        #endregion //ButtonAlignment

        #region ApplyDefaultButtonAppearance

        protected override void ApplyDefaultButtonAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
        {
            if (null != this.editorWithCombo)
                this.editorWithCombo.ApplyDefaultButtonAppearance(ref appData, ref requestedProps);
        }

        #endregion //ApplyDefaultButtonAppearance
    }
}
