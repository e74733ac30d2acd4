using System;
using System.Windows.Forms;
using Infragistics.Win;
using System.Drawing;


namespace Infragistics.Win
{
	/// <summary>
	/// UIElement for displaying text.
	/// </summary>
	public class TextUIElement : TextUIElementBase
	{
		#region Private Vars

		/// <summary>
		/// <see cref="TextUIElement.Vertical"/> property
		/// </summary>
		private bool vertical;
		/// <summary>
		/// <see cref="TextUIElement.MultiLine"/> property
		/// </summary>
		private bool multiLine;

		/// <summary>
		/// <see cref="TextUIElement.WrapText"/> property
		/// </summary>
		private bool wrapText;

		/// <summary>
		/// <see cref="TextUIElement.Padding"/> property
		/// </summary>
		private Size padding;

		/// <summary>
		/// <see cref="TextUIElement.Text"/> property
		/// </summary>
		private string text;

		/// <summary>
		/// <see cref="TextUIElement.BorderStyle"/> property
		/// </summary>
		private UIElementBorderStyle borderStyle;

		/// <summary>
		/// <see cref="TextUIElement.BorderSides"/> property
		/// </summary>
		private Border3DSide		borderSides;

		/// <summary>
		/// <see cref="TextUIElement.TextHAlign"/> property
		/// </summary>
		private HAlign textHAlign;

		/// <summary>
		/// <see cref="TextUIElement.TextVAlign"/> property
		/// </summary>
		private VAlign textVAlign;

		/// <summary>
		/// <see cref="TextUIElement.HotkeyPrefix"/> property
		/// </summary>
		private System.Drawing.Text.HotkeyPrefix hotkeyPrefix;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Required parent element</param>
		/// <param name="text">The text for the element</param>
		public TextUIElement( 
			UIElement parent, 
			string text ) : base( parent )
		{
			this.text = text;
			this.borderStyle = UIElementBorderStyle.None;
#pragma warning disable 618,612
			// All sides are selected by default, including the obsolete Middle flag, which is why
			// the warning is suppressed here.
			this.borderSides = Border3DSide.Left | Border3DSide.Right | Border3DSide.Top | Border3DSide.Bottom | Border3DSide.Middle;
#pragma warning restore 618,612
			this.textHAlign = HAlign.Default;
			this.textVAlign = VAlign.Default;

			// Text is not rotated by default
			this.vertical = false;

			// Default to hotkey prefix of None
			//
			this.hotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
		}

		#endregion Constructor

		#region InitAppearance

		/// <summary>
		/// This method is called whenever the appearance needs to be resolved.
		/// </summary>
		/// <param name="appearance">Appearance object to initialize</param>
		/// <param name="requestedProps">Flags indicating what properties are requested for resolution</param>
		protected override void InitAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps )
		{
			// The element's own alignment is used only when it was requested, nothing earlier set
			// it, and it is not Default; the flag is then cleared so later resolution leaves it
			// alone.
			if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 &&
				 !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) &&
				  this.textHAlign != HAlign.Default )
			{
				// use the element's own horizontal text alignment
				//
				appearance.TextHAlign = this.textHAlign;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 &&
				 !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) &&
				 this.textVAlign != VAlign.Default )
			{
				// use the element's own vertical text alignment
				//
				appearance.TextVAlign = this.textVAlign;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}

		#endregion // InitAppearance

		#region TextHAlign
		/// <summary>
		/// Returns or sets the horizontal alignment of the text within it's element ( default is HAlign.Left)
		/// </summary>
		public HAlign TextHAlign
		{
			get
			{
				return this.textHAlign;
			}
			set
			{
				if ( this.textHAlign != value )
				{
					// Values outside the enum throw ArgumentException. The check runs only when
					// the value actually changes.
					if ( !Enum.IsDefined( typeof(HAlign), value ) )
						throw new ArgumentException();

					this.textHAlign = value;

					// Don't invalidate while the parent is being drawn.
					//
					if ( ! this.Parent.IsDrawing )
						this.Invalidate( );
				}
			}
		}
		#endregion TextHAlign

		#region TextVAlign
		/// <summary>
		/// Returns or sets the vertical alignment of the text within it's element  ( default is VAlign.Top)
		/// </summary>
		public VAlign TextVAlign
		{
			get
			{
				return this.textVAlign;
			}
			set
			{
				if ( this.textVAlign != value )
				{
					if ( !Enum.IsDefined( typeof(VAlign), value ) )
						throw new ArgumentException();

					this.textVAlign = value;

					// Don't invalidate while the parent is being drawn.
					//
					if ( ! this.Parent.IsDrawing )
						this.Invalidate( );
				}
			}
		}
		#endregion TextVAlign

		#region Text

		/// <summary>
		/// Gets or sets the text to be drawn
		/// </summary>
		public override string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				// The text is stored even when unchanged, and it invalidates unless the parent is
				// drawing.
				this.text = value;

				// Don't invalidate while the parent is being drawn.
				//
				if ( ! this.Parent.IsDrawing )
					this.Invalidate( );
			}
		}

		#endregion Text

		#region MultiLine

		/// <summary>
		/// Flag that indicates whether text should be wrapped to the next line when it 
		/// exceeds the element band
		/// </summary>
		public override bool MultiLine
		{
			get
			{
				return this.multiLine;
			}
			// MultiLine, WrapText, Vertical, Padding and BorderSides store their value without
			// invalidating; the caller must trigger a redraw.
			set
			{
				this.multiLine = value;
			}
		}

		#endregion MultiLine

		#region WrapText

		/// <summary>
		/// Flag that indicates whether text should be wrapped if MultiLine is true
		/// </summary>
		public override bool WrapText
		{
			get
			{
				return this.wrapText;
			}
			set
			{
				this.wrapText = value;
			}
		}

		#endregion WrapText

		#region Vertical

		/// <summary>
		/// Gets or sets a value indicating whether the text is rotated 90 degrees.
		/// </summary>
		public override bool Vertical 
		{
			get
			{
				return this.vertical;
			}

			set
			{
				this.vertical = value;
			}
		}

		#endregion Vertical

		#region Padding

		/// <summary>
		/// Gets or sets the amount of padding between the edge of the element and its
		/// text
		/// </summary>
		public override Size Padding
		{
			get
			{
				return this.padding;
			}
			set
			{
				this.padding = value;
			}
		}

		#endregion Padding

		#region BorderStyle

		/// <summary>
		/// Gets or sets the border style
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				// Unlike the alignment setters, this validates on every assignment, even when the
				// value is unchanged.
				if ( !Enum.IsDefined( typeof(UIElementBorderStyle), value ) )
					throw new ArgumentException();

				this.borderStyle = value;
			}
		}

		#endregion BorderStyle

		#region BorderSides

		/// <summary>
		/// Gets or sets which sides to draw around the entire band
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return this.borderSides;
			}
			set
			{
				this.borderSides = value;
			}

		}

		#endregion BorderSides

		#region HotkeyPrefix

		/// <summary>
		/// Controls whether hotkey prefixs will be displayed and whether they result in an underlined hotkey
		/// </summary>
		public override System.Drawing.Text.HotkeyPrefix HotkeyPrefix
		{
			get 
			{ 
				return this.hotkeyPrefix; 
			}
			set 
			{ 
				this.hotkeyPrefix = value; 
				
			}
		}

		#endregion //HotkeyPrefix
	}
}
