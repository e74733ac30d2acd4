using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Win.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;    

namespace Infragistics.Win
{
	
	/// <summary>
	/// Internal appearance data structure.
	/// </summary>
	public partial struct AppearanceData
	{
		#region Member Variables
		
		
		private object image;
		private Alpha imageAlpha;
		private System.Drawing.Image imageBackground;
		private Alpha imageBackgroundAlpha;
		private HAlign imageHAlign;
		private VAlign imageVAlign;
		private HAlign textHAlign;
		private VAlign textVAlign;

		Appearance owner;

		Color backColor;        
		Color backColor2;
		Color foreColor;        
		Color backColorDisabled;    
		Color backColorDisabled2;       
		Color foreColorDisabled;        
		Color borderColor;
		Color borderColor3DBase;    
			
		FontData fontData;                             

		Cursor cursor;            

		ImageBackgroundOrigin imageBackgroundOrigin;
		ImageBackgroundStyle imageBackgroundStyle;
		short alphaLevel;
		Alpha borderAlpha;
		Alpha backColorAlpha;
		Alpha foregroundAlpha;
		TextTrimming textTrimming;
		GradientStyle backGradientStyle;		
		Alpha themedElementAlpha;
		
		BackHatchStyle backHatchStyle;

		
		// Keep track of which properties are the non-default setting. 
		// This will increase performance since only
		// non-default properties are serialized and need to be
		// processed when merging
		//
		AppearancePropFlags nonDefaultSettings;


		#endregion // Member Variables

        #region ContentAlignmentFromHVAlign
        /// <summary>
		/// Utility to get a ContentAlignment enum value based on the specified 
		/// HAlign and VAlign enums.
		/// </summary>
		/// <param name="halign">Specifies the desired <see cref="HAlign"/> value</param>
        /// <param name="valign">Specifies the desired <see cref="VAlign"/> value</param>
		public static ContentAlignment ContentAlignmentFromHVAlign(HAlign halign, VAlign valign )
		{   
			// Any HAlign other than Right or Center, including Default, maps to the left column.
			// Any VAlign other than Top or Bottom, including Default, maps to the middle row. For
			// example, (Default, Default) gives MiddleLeft.
			switch ( halign )
			{    
				case HAlign.Right: switch ( valign )
					{  
						case VAlign.Top: return ContentAlignment.TopRight;
						case VAlign.Middle: return ContentAlignment.MiddleRight;
						case VAlign.Bottom: return ContentAlignment.BottomRight;

						default: return ContentAlignment.MiddleRight; 
					}

				case HAlign.Center:  switch ( valign )
					{  
						case VAlign.Top: return ContentAlignment.TopCenter;
						case VAlign.Middle: return ContentAlignment.MiddleCenter;
						case VAlign.Bottom: return ContentAlignment.BottomCenter;

						default: return ContentAlignment.MiddleCenter; 
					}

				default: switch ( valign )
					{  
						case VAlign.Top: return ContentAlignment.TopLeft;
						case VAlign.Middle: return ContentAlignment.MiddleLeft;
						case VAlign.Bottom: return ContentAlignment.BottomLeft;

						default: return ContentAlignment.MiddleLeft; 
					}            
			}
		}

		#endregion // ContentAlignmentFromHVAlign

		#region ConvertFromHatchStyle

		/// <summary>
		/// Converts a <see cref="System.Drawing.Drawing2D.HatchStyle"/> value into a 
		/// <see cref="BackHatchStyle"/> value. 
		/// </summary>
		/// <param name="hatchStyle">The <see cref="System.Drawing.Drawing2D.HatchStyle"/> value to convert.</param>
		/// <returns>A <see cref="BackHatchStyle"/> value equivalent to the specified <see cref="System.Drawing.Drawing2D.HatchStyle"/>.</returns>
		public static BackHatchStyle ConvertFromHatchStyle(System.Drawing.Drawing2D.HatchStyle hatchStyle)
		{
			// BackHatchStyle lists the HatchStyle values in the same order, shifted up by two to
			// make room for its own two leading values, Default and None. For example, a
			// HatchStyle whose int value is 5 becomes the BackHatchStyle whose int value is 7. The
			// two enums must keep this offset.
			return (BackHatchStyle)((int)hatchStyle + 2);
		}

		#endregion // ConvertFromHatchStyle

		#region ConvertToHatchStyle

		/// <summary>
		/// Converts a <see cref="BackHatchStyle"/> value into a <see cref="System.Drawing.Drawing2D.HatchStyle"/>value.
		/// </summary>
		/// <param name="backHatchStyle">The <see cref="BackHatchStyle"/> value to convert.</param>
		/// <returns>A <see cref="System.Drawing.Drawing2D.HatchStyle"/> equivalent value.</returns>
		public static System.Drawing.Drawing2D.HatchStyle ConvertToHatchStyle(BackHatchStyle backHatchStyle)
		{
			// Default and None have no HatchStyle counterpart. Subtracting 2 from them would give
			// -2 and -1, which are not valid HatchStyle values.
			if (backHatchStyle == BackHatchStyle.Default || backHatchStyle == BackHatchStyle.None)
				throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_137"));

			// This is the inverse of ConvertFromHatchStyle. For example, 7 maps back to 5.
			return (System.Drawing.Drawing2D.HatchStyle)((int)backHatchStyle - 2);
		}

		#endregion // ConvertToHatchStyle

		#region HVAlignFromContentAlignment
		/// <summary>
		/// Utility to calculate hAlign and vAlign from a given contentAlignment value.
		/// </summary>
		public static void HVAlignFromContentAlignment( ContentAlignment contentAlignment, out HAlign halign, out VAlign valign )
		{
			// valign
			switch ( contentAlignment )
			{
				// Rows are read from the ContentAlignment name. Any value outside the six top and
				// bottom members, including the middle row, ends up as Middle.
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight: valign = VAlign.Top;
					break;

				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight: valign = VAlign.Bottom; 
					break;

				default: valign = VAlign.Middle;
					break;
			}

			// halign
			switch ( contentAlignment )
			{
				// Columns are read the same way. Every value that is neither right nor center,
				// including an undefined one, falls through to Left.
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight: halign = HAlign.Right;
					break;

				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter: halign = HAlign.Center;
					break;

				default: halign = HAlign.Left;
					break;
			}

		}
		#endregion // HVAlignFromContentAlignment

		#region MergeSinglePropHelper
		/// <summary>
		/// Copies one setting from source to target and marks it as set on the target. The flag is
		/// raised whatever the copied value is, so a default value copied here still counts as set.
		/// propToProcess is expected to be a single flag; a combined or unknown value matches no
		/// case and changes nothing.
		/// </summary>
		private static void MergeSinglePropHelper( AppearancePropFlags propToProcess,
									ref AppearanceData target, ref AppearanceData source )
		{
			switch ( propToProcess )
			{
				case AppearancePropFlags.BackColor:
				{
					// The flag is raised before the value is copied. The same pattern is used for
					// every non-font case below.
					target.nonDefaultSettings |= propToProcess;
					target.backColor = source.backColor;
					break;
				}
				
				case AppearancePropFlags.BackColorDisabled:
				{
					target.nonDefaultSettings |= propToProcess;
					target.backColorDisabled = source.backColorDisabled;								
					break;
				}
					
				case AppearancePropFlags.BackColor2:
				{
					target.nonDefaultSettings |= propToProcess;
					target.backColor2 = source.backColor2;
					break;
				}
					
				case AppearancePropFlags.BackColorDisabled2:
				{
					target.nonDefaultSettings |= propToProcess;
					target.backColorDisabled2 = source.backColorDisabled2;	
					break;
				}
					
				case AppearancePropFlags.BackColorAlpha:
				{
					target.nonDefaultSettings |= propToProcess;
					target.backColorAlpha = source.backColorAlpha;	
					break;
				}
					

				case AppearancePropFlags.BackHatchStyle:
				{
					target.nonDefaultSettings |= propToProcess;
					target.backHatchStyle = source.backHatchStyle;
					break;
				}

				case AppearancePropFlags.BackGradientStyle:
				{
					target.nonDefaultSettings |= propToProcess;
					target.backGradientStyle = source.backGradientStyle;	
					break;
				}
					
				case AppearancePropFlags.ForeColor:
				{
					target.nonDefaultSettings |= propToProcess;
					target.foreColor = source.foreColor;
					break;
				}
					
				case AppearancePropFlags.ForeColorDisabled:
				{
					target.nonDefaultSettings |= propToProcess;
					target.foreColorDisabled = source.foreColorDisabled;
					break;
				}
					
				case AppearancePropFlags.ForegroundAlpha:
				{
					target.nonDefaultSettings |= propToProcess;
					target.foregroundAlpha = source.foregroundAlpha;
					break;
				}
					
				case AppearancePropFlags.BorderColor:
				{
					target.nonDefaultSettings |= propToProcess;
					target.borderColor = source.borderColor;
					break;
				}
					
				case AppearancePropFlags.BorderColor3DBase:
				{
					target.nonDefaultSettings |= propToProcess;
					target.borderColor3DBase = source.borderColor3DBase;	
					break;
				}

				case AppearancePropFlags.BorderAlpha:
				{
					target.nonDefaultSettings |= propToProcess;
					target.borderAlpha = source.borderAlpha;
					break;
				}

				case AppearancePropFlags.TextHAlign:
				{
					target.nonDefaultSettings |= propToProcess;
					target.textHAlign = source.textHAlign;
					break;
				}
					
				case AppearancePropFlags.TextVAlign:
				{
					target.nonDefaultSettings |= propToProcess;
					target.textVAlign = source.textVAlign;	
					break;
				}

				case AppearancePropFlags.TextTrimming:
				{
					target.nonDefaultSettings |= propToProcess;
					target.textTrimming = source.textTrimming;	
					break;
				}

				case AppearancePropFlags.ImageHAlign:
				{
					target.nonDefaultSettings |= propToProcess;
					target.imageHAlign = source.imageHAlign;
					break;
				}
					
				case AppearancePropFlags.ImageVAlign:
				{
					target.nonDefaultSettings |= propToProcess;
					target.imageVAlign = source.imageVAlign;
					break;
				}

				case AppearancePropFlags.Image:
				{
					target.nonDefaultSettings |= propToProcess;					
					target.image = source.image;
					break;
				}
                
				case AppearancePropFlags.ImageAlpha:
				{
					target.nonDefaultSettings |= propToProcess;		
					target.imageAlpha = source.imageAlpha;
					break;
				}

				case AppearancePropFlags.ImageBackgroundAlpha:
				{
					target.nonDefaultSettings |= propToProcess;
					target.imageBackgroundAlpha = source.imageBackgroundAlpha;
					break;
				}

				case AppearancePropFlags.ImageBackground:
				{
					target.nonDefaultSettings |= propToProcess;					
					target.imageBackground = source.imageBackground;
					break;
				}
                
				case AppearancePropFlags.ImageBackgroundOrigin:
				{
					target.nonDefaultSettings |= propToProcess;
					target.imageBackgroundOrigin = source.imageBackgroundOrigin;
					break;
				}
				
				case AppearancePropFlags.ImageBackgroundStyle:
				{
					target.nonDefaultSettings |= propToProcess;
					target.imageBackgroundStyle = source.imageBackgroundStyle;
					break;
				}

				case AppearancePropFlags.AlphaLevel:
				{
					target.nonDefaultSettings |= propToProcess;
					target.alphaLevel = source.alphaLevel;
					break;
				}

				case AppearancePropFlags.Cursor:
				{
					target.nonDefaultSettings |= propToProcess;
					target.cursor = source.cursor;
					break;
				}

				case AppearancePropFlags.FontName:
				{
					// Font settings raise no flag here. Their flags live in the FontData object
					// and are combined into NonDefaultSettings when read. Reading target.FontData
					// creates the target's FontData if it has none, and notifies the target's
					// owner when that happens.
					if ( source.HasFontData )
						target.FontData.Name = source.FontData.Name;
					break;
				}

				case AppearancePropFlags.FontSize:
				{						
					// Copied only when the source's font data has at least one setting. Without
					// this check, reading source.FontData would create an empty FontData on the
					// source copy.
					if ( source.HasFontData )
						target.FontData.SizeInPoints = source.FontData.SizeInPoints;
					break;
				}

				case AppearancePropFlags.FontBold:
				{
					if ( source.HasFontData )
						target.FontData.Bold = source.FontData.Bold;
					break;
				}

				case AppearancePropFlags.FontItalic:
				{
					if ( source.HasFontData )
						target.FontData.Italic = source.FontData.Italic;
					break;
				}

				case AppearancePropFlags.FontStrikeout:
				{
					if ( source.HasFontData )
						target.FontData.Strikeout = source.FontData.Strikeout;
					break;
				}

				case AppearancePropFlags.FontUnderline:
				{
					if ( source.HasFontData )
						target.FontData.Underline = source.FontData.Underline;					
					break;
				}

				case AppearancePropFlags.ThemedElementAlpha:
				{
					target.nonDefaultSettings |= propToProcess;		
					target.themedElementAlpha = source.themedElementAlpha;
					break;
				}

				// Properties not handled above are ignored on purpose, so an unknown flag is not
				// an error.
				default:
					break;
			}
		}
		#endregion // MergeSinglePropHelper

		#region MergeAppearance
		/// <summary>
		/// [Obsolete] - By default, when an Appearance object is merged this method 
		/// will only be called if the Appearance has a HasData value of true. This 
		/// greatly increases performance.
		/// </summary>
        [Obsolete("OPTIMIZATION - When merging an Appearance object into an AppearanceData structure use the new 'MergeData' method on the Appearance object. Use the new static 'AppearanceData.Merge' method if merging 2 AppearanceData structures.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void MergeAppearance( ref AppearanceData target, AppearanceData source,
							 	ref AppearancePropFlags requestedProps )
		{      
			// source is a copy passed by value. Passing it by ref to Merge cannot change the
			// caller's struct.
			Merge( ref target, ref source, ref requestedProps );
		}

		#endregion Old Obsolete Method
		
        /// <summary>
        /// Clone constructor. The struct copy would share the same FontData reference, so a
        /// FontData with settings is cloned to keep edits to the copy apart from the original. A
        /// FontData with no settings is dropped and is created again on demand.
        /// </summary>
        private AppearanceData ( ref AppearanceData source )
		{
			this = source;
			if( this.fontData != null ) 
			{
				if( this.fontData.NonDefaultSettings != 0 )
					this.fontData = this.fontData.Clone();				
				else
					this.fontData = null;				
			}
			// The copy is not attached to any Appearance, so its setters raise no change
			// notifications on the original's owner.
			this.owner = null;
		}

		internal Appearance Owner 
		{			
			get { return this.owner; }			
			set {
				// Assigning the same owner again does nothing.
				if( this.owner != value ) 
				{
					this.owner = value;
					// If FontData was created before the owner was attached, the new owner is told
					// now, because the FontData getter only notified whichever owner existed at
					// the time it was created.
					if( this.HasFontDataBeenCreated && this.owner != null )
						this.owner.OnFontDataCreated();
				}
			}
		}

		#region BackColorAlpha

        /// <summary>
		/// The opacity level used when drawing the BackColor value. 
		/// </summary>
		public Alpha BackColorAlpha 
		{			
			get { return this.backColorAlpha; }	
			set {

				// Every setter checks for a change first. Assigning the current value skips
				// validation, flag upkeep and owner notification.
				if ( this.backColorAlpha != value )
				{
					// Only named Alpha members are accepted. A cast integer outside the enum
					// throws.
					if ( !Enum.IsDefined( typeof(Alpha ), value ))
						throw new ArgumentException() ;

					this.backColorAlpha = value;
					// The flag is cleared when the value returns to Alpha.Default. Default values
					// are not counted as set when merging or serialising.
					this.MaintainNonDefaultFlags(AppearancePropFlags.BackColorAlpha, value == Alpha.Default);

					// The owner is notified only after both the field and the flag are up to date,
					// so any handler sees a consistent state.
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColorAlpha );
				}
			}
		}
		#endregion BackColorAlpha

		#region BackHatchStyle

		/// <summary>
		/// Specifies the hatch style and whether use of the attribute is enabled
		/// and considered when merging Appearances.
		/// </summary>
		public BackHatchStyle BackHatchStyle 
		{			
			get { return this.backHatchStyle; }		
			set {	
				if ( this.backHatchStyle != value )
				{
					if ( !Enum.IsDefined( typeof(BackHatchStyle ), value ))
						throw new ArgumentException() ;

					this.backHatchStyle = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.BackHatchStyle, value == BackHatchStyle.Default);
			
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackHatchStyle );
				}
			}
		}
		#endregion BackHatchStyle

		#region BackGradientStyle

		/// <summary>
		/// Specifies the gradient style and whether use of the attribute is enabled
		/// and considered when merging Appearances.
		/// </summary>
		public GradientStyle BackGradientStyle 
		{			
			get { return this.backGradientStyle; }	
			set {
				if ( this.backGradientStyle != value )
				{
					if ( !Enum.IsDefined( typeof(GradientStyle ), value ))
						throw new ArgumentException() ;

					this.backGradientStyle = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.BackGradientStyle, value == GradientStyle.Default);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackGradientStyle );
				}
			}
		}
		#endregion BackGradientStyle

		#region BackColor
		/// <summary>
		/// The backcolor for an element being drawn with this appearance.  </summary>
		public Color BackColor 
		{			
			get { return this.backColor; }		
			set {	
				if ( this.backColor != value )
				{	
					this.backColor = value;
					// Color.Empty is the default for every colour property. Assigning Color.Empty
					// clears the set flag.
					this.MaintainNonDefaultFlags(AppearancePropFlags.BackColor, value == Color.Empty);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColor );
				}
			}
		}
		#endregion BackColor

		#region BackColor2
        /// <summary>
		/// The backcolorSecondary for an element being drawn with this appearance.  
		/// </summary>
		public Color BackColor2 
		{			
			get { return this.backColor2; }		
			set {
				if ( this.backColor2 != value )
				{	
					this.backColor2 = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.BackColor2, value == Color.Empty);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColor2 );
				}
			}
		}
		#endregion BackColor2

		#region BackColorDisabled		
		/// <summary>
		/// The back color to use when the elment is disabled.
		/// </summary>
		public Color BackColorDisabled	
		{			
			get { return this.backColorDisabled; }		
			set {	
				if ( this.backColorDisabled != value )
				{
					this.backColorDisabled = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.BackColorDisabled, value == Color.Empty);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColorDisabled );
				}
			}
		}
		#endregion BackColorDisabled

		#region BackColorDisabled2

        /// <summary>
		/// The back color to use when the elment is disabled.
		/// </summary>
		public Color BackColorDisabled2
		{			
			get { return this.backColorDisabled2; }		
			set {
				if ( this.backColorDisabled2 != value )
				{
					this.backColorDisabled2 = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.BackColorDisabled2, value == Color.Empty);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BackColorDisabled2 );
				}
			}
		}
		#endregion BackColorDisabled2

		#region AlphaLevel

		/// <summary>
		/// The opacity level to apply to the merged result of all component 
		/// layers. For instance the user might set this to 128 to make the 
		/// row being moused over appear lighter.  
		/// </summary>
		public short AlphaLevel	
		{			
			get { return this.alphaLevel; }		
			set {
				
				if ( this.alphaLevel != value )
				{	
					// The accepted range is 0 to 255 inclusive. For example, 128 is
					// half-transparent. Zero is treated as the default, meaning not set, rather
					// than as fully transparent.
					if (( value < 0) || ( value > 255) )
						throw new ArgumentOutOfRangeException( SR.GetString("LE_ArgumentOutOfRangeException_1") , value,
							SR.GetString("LE_ArgumentOutOfRangeException_2"));

					this.alphaLevel = value;

					// Assigning 0 clears the flag, so an explicit zero cannot be told apart from
					// never set.
					this.MaintainNonDefaultFlags(AppearancePropFlags.AlphaLevel, value == 0);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.AlphaLevel );
				}
			}
		}
		#endregion AlphaLevel

		#region ForegroundAlpha


		/// <summary>
		/// The opacity level used when drawing the Forecolor value. 
		/// </summary>
		public Alpha ForegroundAlpha	
		{			
			get { return this.foregroundAlpha; }	
			set {
				if ( this.foregroundAlpha != value )
				{   
					if ( !Enum.IsDefined( typeof(Alpha ), value ))
						throw new ArgumentException() ;

					this.foregroundAlpha = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.ForegroundAlpha, value == Alpha.Default);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ForegroundAlpha );
				}
			}
		}
		#endregion ForegroundAlpha

		#region ForeColor
		/// <summary>
		/// The forecolor for an element being drawn with this appearance.  
		/// </summary>
		public Color ForeColor	
		{			
			get { return this.foreColor; }		
			set {
				if ( this.foreColor != value )
				{	
					this.foreColor = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.ForeColor, value == Color.Empty);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ForeColor );
				}
			}
		}
		#endregion ForeColor

		#region ForeColorDisabled
		/// <summary>
		/// The foreground color to use when the elment is disabled.
		/// </summary>
		public Color ForeColorDisabled	
		{			
			get { return this.foreColorDisabled; }		
			set {	
				if ( this.foreColorDisabled != value )
				{
					this.foreColorDisabled = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.ForeColorDisabled, value == Color.Empty);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ForeColorDisabled );
				}
			}
		}
		#endregion ForeColorDisabled

		#region BorderAlpha
		/// <summary>
		/// The opacity level used when drawing the BorderColor value. 
		/// </summary>
		public Alpha BorderAlpha 	
		{			
			get { return this.borderAlpha; }		
			set{ 
				if ( this.borderAlpha != value )
				{	
					if ( !Enum.IsDefined( typeof(Alpha ), value ))
						throw new ArgumentException() ;

					this.borderAlpha = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.BorderAlpha, value == Alpha.Default);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BorderAlpha );
				}
			}
		}
		#endregion BorderAlpha

		#region BorderColor
		/// <summary>
		/// The border color.  
		/// </summary>
		public Color BorderColor 	
		{			
			get { return this.borderColor; }		
			set{ 
				if ( this.borderColor != value )
				{	
					this.borderColor = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.BorderColor, value == Color.Empty);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BorderColor );
				}
			}
		}
		#endregion BorderColor

		#region BorderColor3DBase
		/// <summary>
		/// The color to use for drawing round 3D borders.  
		/// </summary>
		public Color BorderColor3DBase 
		{			
			get { return this.borderColor3DBase; }		
			set {	
				if ( this.borderColor3DBase != value )
				{
					this.borderColor3DBase = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.BorderColor3DBase, value == Color.Empty);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.BorderColor3DBase );
				}
			}
		}
		#endregion // BorderColor3DBase

		#region CreateFont
		/// <summary>
		/// Creates a font based on this appearance.
		/// </summary>
		/// <param name="baseFont">Font to use as the basis when creating a font.</param>
		/// <returns>
		/// A <see cref="System.Drawing.Font"/> if this appearance has FontData 
		/// set else null.
		/// </returns>
		/// <remarks>
		/// <p class="body">If this appearance has FontData set then the returned value 
		/// will be a font created by calling the <see cref="FontData.CreateFont"/> mehtod
		/// of the FontData object contained by this appearance.</p>
		/// </remarks>
		public Font CreateFont(Font baseFont)
		{
			// Returns null when there are no font settings, and does not create a FontData just to
			// build a font.
			if (!this.HasFontData)
				return null;

			return this.FontData.CreateFont(baseFont);
		}
		#endregion // CreateFont

		#region CreateFont(3)
		/// <summary>
		/// Creates a font based on this appearance and scales it to be bigger or
		/// smaller.
		/// </summary>
		/// <param name="baseFont">Font to use as the basis when creating a font.</param>
		/// <param name="scalingFactor">Scaling factor for the font</param>
		/// <returns>
		/// A <see cref="System.Drawing.Font"/> if this appearance has FontData 
		/// set else null.
		/// </returns>
		/// <remarks>
		/// <p class="body">If this appearance has FontData set then the returned value 
		/// will be a font created by calling the <see cref="FontData.CreateFont"/> mehtod
		/// of the FontData object contained by this appearance.</p>
		/// </remarks>
		public Font CreateFont(Font baseFont, float scalingFactor)
		{
			// With no font settings and no scaling, the caller's base font is usable as is, so
			// null is returned. If only the scale differs, reading FontData creates an empty
			// FontData on this struct, and the owner is notified, before the scaled font is built.
			if (!this.HasFontData && scalingFactor == 1.0f)
				return null;

			return this.FontData.CreateFont(baseFont, scalingFactor);
		}
		#endregion // CreateFont(3)

		#region IsSameFont (4)
		/// <summary>
		/// Returns true if FontData has been set.
		/// </summary>
		/// <param name="appData">Structure to compare</param>
		/// <returns>
		/// True if both appearance objects contain the same FontData or both contain no 
		/// FontData since they use inherted fonts.
		/// </returns>
		public bool IsSameFont(ref AppearanceData appData)
		{
			// Presence of font settings must match on both sides before the settings themselves
			// are compared.
			bool hasFontData = this.HasFontData;

			if (hasFontData != appData.HasFontData)
				return false;

			// If neither one has a fontdata then they
			// are referring to the same font
			//
			if (!hasFontData && !appData.HasFontData)
				return true;

			return this.FontData.IsSameFont(appData.FontData);
		}

		/// <summary>
		/// Returns true if new font created would be the same as the one being passed in.
		/// Font Name and Size are all that are compared.
		/// </summary>
		/// <param name="baseFont">Font to use as the basis for comparison</param>
		/// <param name="font">Font to compare with</param>
		/// <returns>
		/// True if the font created from the FontData and BaseFont would be the same
		/// as the specified font.
		/// </returns>
		public bool IsSameFont(Font baseFont, Font font)
		{
			return this.IsSameFont(baseFont, font, 1.0f);
		}

		/// <summary>
		/// Returns true if new font created from the FontData after scaling it
		/// would be the same as the one being passed in. Font Name and Size are 
		/// all that are compared.
		/// </summary>
		/// <param name="baseFont">Font to use as the basis for comparison</param>
		/// <param name="font">Font to compare with</param>
		/// <param name="scalingFactor">Scaling factor for the font.</param>
		/// <returns>
		/// True if the font created from the FontData and BaseFont would be the same
		/// as the specified font.
		/// </returns>
		public bool IsSameFont(Font baseFont, Font font, float scalingFactor)
		{
			// If no fontdata is set and the font scale is the same then we can
			// just compare the fonts since they will be members of the same
			// font table.
			//
			if (!this.HasFontData && scalingFactor == 1.0f)
				return baseFont == font;

			// Reached when there are font settings or the scale is not 1. In that case FontData is
			// read, which creates it if it is missing.
			return this.FontData.IsSameFont(baseFont, font, scalingFactor);
		}

		/// <summary>
		/// Returns true if fonts would be the same.
		/// </summary>
		/// <param name="baseFont">Font to use as the basis for comparison</param>
		/// <param name="appData">Structure to compare</param>
		/// <returns>
		/// True if both appearance object's FontData's would create the same
		/// fonts or both contain no FontData since they use inherted fonts.
		/// </returns>
		public bool IsSameFont(Font baseFont, ref AppearanceData appData)
		{
			bool hasFontData = this.HasFontData;
			bool appDataHasFontData = appData.HasFontData;

			// If neither one has a fontdata then they
			// are referring to the same font
			//
			if (!hasFontData && !appDataHasFontData)
				return true;

			// Only one side has font settings. The result then depends on whether those settings
			// would change the base font at all. For example, settings that repeat the base font's
			// own values still count as the same font.
			if (hasFontData != appDataHasFontData)
			{
				if (hasFontData)
					return !this.FontData.IsFontDifferentThanBase(baseFont);
				else
					return !appData.FontData.IsFontDifferentThanBase(baseFont);
			}

			return this.FontData.IsSameFont(baseFont, appData.FontData);
		}
		#endregion // IsSameFont(4)

		#region FontData 

		/// <summary>
		/// Instance of a table of font attributes.
		/// </summary>
		/// <remarks>
		/// <p class="body">Initially the FontData object is null and
		/// is created on demand, e.g. when the application accesses it.
		/// In addition when it is created it's initial hasData flag 
		/// will be false.</p>
		/// </remarks>
		public FontData FontData 	
		{			
			get
			{				
				// Created lazily on first read. Reading this property therefore changes the
				// struct, so it has to be read on a variable or ref, not on a temporary copy, for
				// the new object to be kept.
				if ( null == this.fontData )
				{
					this.fontData = new FontData();				
					// The owner is told so it can react to the new FontData. A FontData created
					// while no owner is attached is reported later by the Owner setter.
					if( this.owner != null )
						this.owner.OnFontDataCreated();
				}
				return this.fontData;
			}
		}

		/// <summary>
		/// [RO Property] Returns true if an instance of a table of font attributes has been created.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property doesn't indicate whether there is 
		/// any data set but rather only specifies if a FontData object has been 
		/// created for this appearance.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasFontData	
		{			
			get
			{		
				if ( null == this.fontData )
					return false;

				// True only when some font setting is non-default. An existing but empty FontData
				// reports false here, while HasFontDataBeenCreated reports true.
				return this.fontData.ShouldSerialize();
			}
		}

		/// <summary>
		/// [RO Property] Returns true if a FontData instance has been created.
		/// </summary>
		internal bool HasFontDataBeenCreated	
		{			
			get
			{		
				if ( null == this.fontData )
					return false;

				return true;
			}
		}

		/// <summary>
		/// Resets the properties of the FontData instance, if one has been created.
		/// </summary>
		public void ResetFontData()
		{
			// Does not create a FontData when none exists.
			if (this.fontData != null)
				this.fontData.Reset();
		}

		internal void DeserializeFontData(FontData fontData)
		{
			// Replaces the font data without notifying the owner, unlike InitializeFontData.
			this.fontData = fontData;
		}


		#endregion FontData


		#region ImageBackgroundOrigin

        /// <summary>
		/// The origin to use when drawing the background image: client or 
		/// parent's client area. This is is only used if ImageBackgroundStyle
		/// is not None.
		/// </summary>
		public ImageBackgroundOrigin	ImageBackgroundOrigin	
		{			
			get { return this.imageBackgroundOrigin; }		
			set{ 
				if ( this.imageBackgroundOrigin != value )
				{	
					if (!Enum.IsDefined(typeof(ImageBackgroundOrigin), value))
						throw new ArgumentException();
					
					this.imageBackgroundOrigin = value;
					// The default origin is Relative, not a Default member. Assigning Relative
					// clears the flag.
					this.MaintainNonDefaultFlags(AppearancePropFlags.ImageBackgroundOrigin,value == ImageBackgroundOrigin.Relative);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundOrigin );
				}
			}
		}
		#endregion ImageBackgroundOrigin

		#region ImageBackgroundStyle

		/// <summary>
		/// How and if the background image is used. 
		/// </summary>
		public ImageBackgroundStyle ImageBackgroundStyle	
		{			
			get { return this.imageBackgroundStyle; }		
			set{ 
				if ( value != this.imageBackgroundStyle  )
				{	
					if (!Enum.IsDefined(typeof(ImageBackgroundStyle), value))
						throw new ArgumentException();
					
					this.imageBackgroundStyle = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.ImageBackgroundStyle,value == ImageBackgroundStyle.Default);
					
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundStyle );
				}
			}
		}
		#endregion ImageBackgroundStyle

		#region Cursor
		/// <summary>
		/// The cursor  
		/// </summary>
		public Cursor Cursor 	
		{			
			get { return this.cursor; }		
			set{ 
				if ( value != this.cursor )
				{	
					this.cursor = value;
					// Null is the default for reference-typed settings. Assigning null clears the
					// flag.
					this.MaintainNonDefaultFlags(AppearancePropFlags.Cursor, value == null);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.Cursor ) ;
				}
			}
		}
		#endregion Cursor

		#region TextTrimming
		/// <summary>
		/// Specifies the text trimming to use when text drawn within the element
		/// is too long to fit.
		/// </summary>
		public TextTrimming TextTrimming
		{			
			get { return this.textTrimming; }		
			set{ 
				if ( value != this.textTrimming )
				{	
					if ( !Enum.IsDefined( typeof(TextTrimming ), value ))
						throw new ArgumentException() ;			

					this.textTrimming = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.TextTrimming, value == TextTrimming.Default);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.TextTrimming );
				}
			}
		}

		#endregion TextTrimming

		#region HAlign
		/// <summary>
		/// The horizontal alignment for the element's text
		/// </summary>
		public HAlign	TextHAlign
		{			
			get { return this.textHAlign; }		
			set{ 
				if ( value !=  this.textHAlign )
				{	
					if (!Enum.IsDefined(typeof(HAlign), value))
						throw new ArgumentException(  );
		
					this.textHAlign = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.TextHAlign,value == HAlign.Default);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.TextHAlign );
				}
			}
		}
		#endregion HAlign	

		#region VAlign

        /// <summary>
		/// The vertical alignment for the element's text 
		/// </summary>
		public VAlign TextVAlign
		{			
			get { return this.textVAlign; }		
			set{ 
				if ( value != this.textVAlign )
				{						
					if (!Enum.IsDefined(typeof(VAlign), value))
						throw new ArgumentException(  );
				
					this.textVAlign = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.TextVAlign,value == VAlign.Default);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.TextVAlign );
				}
			}
		}
		#endregion VAlign	

		#region ImageHAlign

        /// <summary>
		/// The horizontal alignment for the element's image
		/// </summary>
		public HAlign ImageHAlign
		{			
			get { return this.imageHAlign; }		
			set{ 
				if ( value !=  this.imageHAlign )
				{	
					if (!Enum.IsDefined(typeof(HAlign), value))
						throw new ArgumentException(  );
		
					this.imageHAlign = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.ImageHAlign,value == HAlign.Default);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageHAlign );
				}
			}
		}
		#endregion ImageHAlign	

		#region ImageVAlign

        /// <summary>
		/// The vertical alignment for the element's image 
		/// </summary>
		public VAlign ImageVAlign	
		{			
			get { return this.imageVAlign; }		
			set{ 
				if ( value != this.imageVAlign )
				{						
					if (!Enum.IsDefined(typeof(VAlign), value))
						throw new ArgumentException();
				
					this.imageVAlign = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.ImageVAlign,value == VAlign.Default);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageVAlign );
				}
			}
		}
		#endregion ImageVAlign	

		#region ImageBackground	

		/// <summary>
		/// An image to use as the background.
		/// The image is drawn over the color emelent color/gradient.
		/// </summary>
		public System.Drawing.Image ImageBackground	
		{			
			get { return this.imageBackground; }		
			set {
				if ( value != this.imageBackground )
				{	
					this.imageBackground = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.ImageBackground, value == null);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackground );
				}
			}
		}
		#endregion ImageBackground

		#region ImageBackgroundAlpha

		/// <summary>
		/// The image opacity level used when drawing the ImageBackground value. 
		/// </summary>
		public Alpha ImageBackgroundAlpha	
		{			
			get { return this.imageBackgroundAlpha; }		
			set{ 
				
				if ( this.imageBackgroundAlpha != value )
				{	
					if ( !Enum.IsDefined( typeof(Alpha ), value ))
						throw new ArgumentException() ;

					this.imageBackgroundAlpha = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.ImageBackgroundAlpha, value == Alpha.Default);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageBackgroundAlpha );
				}
			}
		}
		#endregion ImageBackgroundAlpha

		// Image
		#region Image
		/// <summary>
		/// An image to display within the control. May be an Image or an Int32 index.  
		/// If it is an Int32 index it confirms to the index in the given images collection.
		/// </summary>
		public object Image	
		{			
			get { return this.image; }		
			set{ 
				
				// The comparison uses object reference equality. An Int32 index is boxed, so
				// assigning the same index again counts as a change, updates the flag and notifies
				// the owner.
				if ( value != this.image )
				{	
					this.image = value;
					this.MaintainNonDefaultFlags(AppearancePropFlags.Image,value == null);

					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.Image );
				}
			}
		}
		#endregion Image

		//  utility functions 

		#region GetBackColor
        /// <summary>
		/// Gets backcolor for an appearance. 
		/// </summary>
		/// <param name="enabled">A value indicating whether we are fetching the backcolorDisabled </param>
		/// <returns>
		/// A  Color structure that represents the specified color if enabled else returns 
		/// backcolorDisabled
		/// </returns>
		public Color GetBackColor( bool enabled )
		{
			// The disabled colour is used only when it has been set explicitly. Otherwise the
			// normal BackColor is returned even when the element is disabled.
			if ( !enabled 
					&& this.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
				return this.BackColorDisabled;

			return this.BackColor;
		}
		#endregion // GetBackColor

		#region GetBackColor2
		/// <summary>
		/// Gets backcolor2nd for an appearance.
		/// </summary>
		/// <param name="enabled">A value indicating whether we are fetching the backcolorDisabled2 </param>
		/// <returns>
		/// A  Color structure that represents the specified second level color if enabled 
		/// else returns  backcolorDisabled2.
		/// </returns>
		public Color GetBackColor2( bool enabled )
		{
			// Fallback order: the disabled secondary colour when disabled and set, then BackColor2
			// if set, then the primary colour from GetBackColor, which applies its own disabled
			// rule.
			if ( !enabled 
					&& this.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) )
				return this.BackColorDisabled2;

			if ( this.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				return this.BackColor2;

			return this.GetBackColor( enabled );
		}
		#endregion // GetBackColor2

		#region GetForeColor
		/// <summary>
		/// Gets ForeColor for an appearance
		/// </summary>
		/// <param name="enabled">A value indicating whether we are fetching the forecolorDisabled</param>
		/// <returns></returns>
		public Color GetForeColor( bool enabled )
		{
			// When disabled and no disabled fore colour has been set, the result is the system
			// gray text colour, never ForeColor.
			if ( !enabled )
			{
				if ( this.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
					return this.ForeColorDisabled;

				return SystemColors.GrayText;
			}
			
			return this.ForeColor;
		}
		#endregion // GetForeColor

		#region GetImage
		/// <summary>
		/// Returns the image associated with this appearance.
        /// </summary>
		/// <returns>A new or cached <see cref="System.Drawing.Image"/></returns>
		/// <remarks>
		/// <p class="body">
		/// Checks the Image property to determine the type of the value it contains and
		/// performs one of the following operations based on the following conditions:
		/// <ul class="body">
		/// <li>a given <see cref="System.Drawing.Image"/> object is returned as is</li>
		/// <li>an integer index is used to extract an image from the given<see cref="System.Windows.Forms.ImageList"/></li> 
		/// <li>empty image is returned if the Image property has not been set or if the 
		/// integer index is outside the range of images in the ImageList.</li>
		/// </ul>
		/// </p>
		/// <p class="body">The source Image property editor <see cref="Infragistics.Win.Design.ImageDesigner"/></p>
		/// </remarks>
		public System.Drawing.Image GetImage(System.Windows.Forms.ImageList imageList)			
		{
			// Returns null when no image is set.
			if (this.image == null)
				return null;

			// An Image value is returned directly and the image list is ignored.
			System.Drawing.Image img = this.image as System.Drawing.Image;

			if (img != null)
				return img;
	
			// Without an image list an index cannot be resolved, so img, which is null after the
			// failed cast, is returned.
			if (imageList != null)
			{
				// -1 means no usable index. It stays -1 when the value cannot be converted to int,
				// and the method then returns null.
				int index = -1;

				// Numeric values such as boxed Int32 take this path. Any other IConvertible, such
				// as a string, is converted the same way.
				if (this.image is IConvertible)
					index = Convert.ToInt32(this.image);

				else
				{
					// For values that are not IConvertible, conversion is attempted through the
					// type's TypeConverter.
					TypeConverter converter = TypeDescriptor.GetConverter(this.image.GetType());

					if (converter.CanConvertTo(typeof(int)))
						index = (int)converter.ConvertTo(this.image, typeof(int));
				}

				// An index outside 0 to Count - 1 leaves img null. For example, index 3 with a
				// list of 3 images returns null.
				if (index > -1 && index < imageList.Images.Count)
					img = imageList.Images[index];
			}
    		
			return img;
		}
		#endregion // GetImage

		#region ImageAlpha

        /// <summary>
		/// The opacity level used when drawing the Image value. 
		/// </summary>
		public Alpha ImageAlpha	
		{			
			get { return this.imageAlpha; }	
			set{
			
				if ( imageAlpha != value )
				{
					if ( !Enum.IsDefined( typeof(Alpha ), value ))
						throw new ArgumentException() ;
				
					this.imageAlpha = value;
					
					this.MaintainNonDefaultFlags(AppearancePropFlags.ImageAlpha, value == Alpha.Default);
					if ( null != this.owner )
						this.owner.NotifyPropChange( AppearancePropIds.ImageAlpha );
				}
			}
		}
		#endregion ImageAlpha

		#region ThemedElementAlpha

		/// <summary>
		/// The opacity level used when drawing the themed border and background. Only valid
		/// when <b>UseFlatMode</b> is false
		/// </summary>
		public Alpha ThemedElementAlpha
		{
			get { return this.themedElementAlpha; }
			set
			{
				if (themedElementAlpha != value)
				{
					if (!Enum.IsDefined(typeof(Alpha), value))
						throw new ArgumentException();

					this.themedElementAlpha = value;

					this.MaintainNonDefaultFlags(AppearancePropFlags.ThemedElementAlpha, value == Alpha.Default);
					if (null != this.owner)
						this.owner.NotifyPropChange(AppearancePropIds.ThemedElementAlpha);
				}
			}
		}
		#endregion // ThemedElementAlpha

		#region InitializeFontData
		internal void InitializeFontData(FontData fontData)
		{
			this.fontData = fontData;

			// Unlike DeserializeFontData, a non-null FontData set here is reported to the owner.
			if (this.fontData != null && this.owner != null)
				this.owner.OnFontDataCreated();
		}
		#endregion // InitializeFontData

		#region HasPropertyBeenSet
		/// <summary>
		/// Determines if specified property has ever been set
		/// since object was created or reset
		/// </summary>		
		/// <param name="requestedProp">property to test</param>
		/// <returns> 
		///		true	- the property 'requestedProp' has been set  
		///		false	-  if 'requestedProp' is a set flags then if one the 
		///				flags in the set has not been reset
		/// </returns>
		/// <remarks>
		/// Use SetPropertyDefault to cause this to return false
		/// </remarks>
		public bool  HasPropertyBeenSet( AppearancePropFlags requestedProp )
		{			
			// Test to see if the property is set
			return (( 0 == (this.NonDefaultSettings & requestedProp )) ? false : true );			
		}
		#endregion HasPropertyBeenSet

		#region HavePropertiesBeenSet
		/// <summary>
		/// Determines if specified properties has ever been set
		/// since object was created or reset
		/// </summary>		
		/// <param name="propertiesToCheck">collection of properties to test</param>
		/// <returns> 
		///		true	- at least one of the properties specified in 'propertiesToCheck' has been set  
		///		false	- none of the properties specified in 'propertiesToCheck' has been set
		/// </returns>
		/// <remarks>
		/// Use AppearancePropFlags.None to cause this to return false
		/// <seealso ref="AppearancePropIds"/>
		/// </remarks>
		public bool  HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck )
		{			
			// Test whether any of the properties to check are set
			return (( 0 == ( propertiesToCheck & this.NonDefaultSettings )) ? false : true );
		}
		#endregion // HavePropertiesBeenSet  

		#region InternalSetOwner
		/// <summary>
		/// Sets the owner without the notification done by the Owner setter.
		/// </summary>
		internal void  InternalSetOwner( Appearance owner )
		{
			this.owner = owner;
		}
		#endregion InternalSetOwner  

		#region NonDefaultSettings 
		/// <summary>
		/// information about what props are actually used & the default 
		/// so we can check without expensive reflection
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AppearancePropFlags NonDefaultSettings 
		{			
			get 
			{							
				// Font flags are kept by the FontData and combined here. Every query through
				// HasPropertyBeenSet or HavePropertiesBeenSet therefore also sees font settings.
				if ( this.fontData != null )
					return this.nonDefaultSettings | this.fontData.NonDefaultSettings;
				else                
					return this.nonDefaultSettings;
			}		
		}
		#endregion NonDefaultSettings  

		#region Helper methods

		/// <summary>
		/// Keeps nonDefaultSettings in step with the field values. The flag is set for any
		/// non-default value and cleared when the value returns to its default.
		/// </summary>
		private void MaintainNonDefaultFlags( AppearancePropFlags propFlag, bool isDefault )
		{
			if ( isDefault )
				this.nonDefaultSettings &= ~propFlag;
			else
				this.nonDefaultSettings|= propFlag;
		}

		#endregion Helper methods


		// Clone method       
		/// <summary>
		/// Clones the appearance value and returns the new instance. 
		/// </summary>
		public AppearanceData Clone()
		{
			// Goes through the private constructor so font data is copied or dropped and the owner
			// is detached. A plain struct assignment would keep both shared.
			return new AppearanceData( ref this );
		}
	}
}
