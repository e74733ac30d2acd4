// Stand-in for the Infragistics.Win appearance types around AppearanceData: its flag and value enums, the
// static Merge that is the other half of the partial struct, and FontData (the font part of an appearance).
using System;
using System.Drawing;

namespace Infragistics.Win {
/// <summary>
/// One bit for each appearance setting (more than 32, so long-based).
/// </summary>
[Flags]
public enum AppearancePropFlags : long {
    BackColor = 1L << 0,
    BackColor2 = 1L << 1,
    BackColorDisabled = 1L << 2,
    BackColorDisabled2 = 1L << 3,
    BackColorAlpha = 1L << 4,
    BackHatchStyle = 1L << 5,
    BackGradientStyle = 1L << 6,
    ForeColor = 1L << 7,
    ForeColorDisabled = 1L << 8,
    ForegroundAlpha = 1L << 9,
    BorderColor = 1L << 10,
    BorderColor3DBase = 1L << 11,
    BorderAlpha = 1L << 12,
    TextHAlign = 1L << 13,
    TextVAlign = 1L << 14,
    TextTrimming = 1L << 15,
    ImageHAlign = 1L << 16,
    ImageVAlign = 1L << 17,
    Image = 1L << 18,
    ImageAlpha = 1L << 19,
    ImageBackground = 1L << 20,
    ImageBackgroundAlpha = 1L << 21,
    ImageBackgroundOrigin = 1L << 22,
    ImageBackgroundStyle = 1L << 23,
    AlphaLevel = 1L << 24,
    ThemedElementAlpha = 1L << 25,
    FontName = 1L << 26,
    FontSize = 1L << 27,
    FontBold = 1L << 28,
    FontItalic = 1L << 29,
    FontStrikeout = 1L << 30,
    FontUnderline = 1L << 31,
    Cursor = 1L << 32,
    // Everything that drawing reads: all but the cursor (the bits below it).
    AllRender = Cursor - 1
}

public enum AppearancePropIds {
    BackColor, BackColor2, BackColorDisabled, BackColorDisabled2, BackColorAlpha, BackHatchStyle, BackGradientStyle,
    ForeColor, ForeColorDisabled, ForegroundAlpha, BorderColor, BorderColor3DBase, BorderAlpha, TextHAlign,
    TextVAlign, TextTrimming, ImageHAlign, ImageVAlign, Image, ImageAlpha, ImageBackground, ImageBackgroundAlpha,
    ImageBackgroundOrigin, ImageBackgroundStyle, AlphaLevel, ThemedElementAlpha, Cursor
}

// Default (0) is "not set" in every enum an AppearanceData holds.
public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent }

public enum GradientStyle { Default, None, Vertical, Horizontal }

// Past Default, the members of System.Drawing.StringTrimming, one higher.
public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

public enum ImageBackgroundStyle { Default, Centered, Stretched, Tiled }

public enum ImageBackgroundOrigin { Relative }

/// <summary>
/// Default and None, then the HatchStyle members at their value plus 2 (AppearanceData converts by that offset).
/// </summary>
public enum BackHatchStyle {
    Default, None, Horizontal, Vertical, ForwardDiagonal, BackwardDiagonal, LargeGrid, DiagonalCross, Percent05,
    Percent10, Percent20, Percent25, Percent30, Percent40, Percent50, Percent60, Percent70, Percent75, Percent80,
    Percent90, LightDownwardDiagonal, LightUpwardDiagonal, DarkDownwardDiagonal, DarkUpwardDiagonal,
    WideDownwardDiagonal, WideUpwardDiagonal, LightVertical, LightHorizontal, NarrowVertical, NarrowHorizontal,
    DarkVertical, DarkHorizontal, DashedDownwardDiagonal, DashedUpwardDiagonal, DashedHorizontal, DashedVertical,
    SmallConfetti, LargeConfetti, ZigZag, Wave, DiagonalBrick, HorizontalBrick, Weave, Plaid, Divot, DottedGrid,
    DottedDiamond, Shingle, Trellis, Sphere, SmallGrid, SmallCheckerBoard, LargeCheckerBoard, OutlinedDiamond,
    SolidDiamond
}

public partial struct AppearanceData {
    /// <summary>
    /// Copies to target each setting that is requested and set on source, and takes it off requestedProps, so
    /// that appearances merged later in a chain fill only what is still requested.
    /// </summary>
    public static void Merge(ref AppearanceData target, ref AppearanceData source, ref AppearancePropFlags requestedProps)
    {
        AppearancePropFlags toMerge = requestedProps & source.NonDefaultSettings;
        for (long bit = 1; toMerge != 0; bit <<= 1)
        {
            AppearancePropFlags flag = (AppearancePropFlags)bit;
            if ((toMerge & flag) == 0)
                continue;
            MergeSinglePropHelper(flag, ref target, ref source);
            toMerge &= ~flag;
            requestedProps &= ~flag;
        }
    }
}

/// <summary>
/// The font settings of an appearance; a setting left unset (null, 0, Default) takes the base font's.
/// </summary>
public class FontData {
    public string Name { get; set; }

    public float SizeInPoints { get; set; }

    public DefaultableBoolean Bold { get; set; }

    public DefaultableBoolean Italic { get; set; }

    public DefaultableBoolean Strikeout { get; set; }

    public DefaultableBoolean Underline { get; set; }

    public AppearancePropFlags NonDefaultSettings
    {
        get
        {
            AppearancePropFlags f = 0;
            if (Name != null)
                f |= AppearancePropFlags.FontName;
            if (SizeInPoints != 0)
                f |= AppearancePropFlags.FontSize;
            if (Bold != DefaultableBoolean.Default)
                f |= AppearancePropFlags.FontBold;
            if (Italic != DefaultableBoolean.Default)
                f |= AppearancePropFlags.FontItalic;
            if (Strikeout != DefaultableBoolean.Default)
                f |= AppearancePropFlags.FontStrikeout;
            if (Underline != DefaultableBoolean.Default)
                f |= AppearancePropFlags.FontUnderline;
            return f;
        }
    }

    public FontData Clone()
    {
        return (FontData)MemberwiseClone();
    }

    public bool ShouldSerialize()
    {
        return NonDefaultSettings != 0;
    }

    public void Reset()
    {
        Name = null;
        SizeInPoints = 0;
        Bold = Italic = Strikeout = Underline = DefaultableBoolean.Default;
    }

    public Font CreateFont(Font baseFont)
    {
        return CreateFont(baseFont, 1f);
    }

    /// <summary>
    /// The base font with these settings applied and its size multiplied by scale.
    /// </summary>
    public Font CreateFont(Font baseFont, float scale)
    {
        FontStyle style = Apply(Apply(Apply(Apply(baseFont.Style, FontStyle.Bold, Bold), FontStyle.Italic, Italic),
            FontStyle.Strikeout, Strikeout), FontStyle.Underline, Underline);
        float size = (SizeInPoints != 0 ? SizeInPoints : baseFont.SizeInPoints) * scale;
        return new Font(Name ?? baseFont.Name, size, style, GraphicsUnit.Point);
    }

    static FontStyle Apply(FontStyle style, FontStyle bit, DefaultableBoolean value)
    {
        if (value == DefaultableBoolean.Default)
            return style;
        return value == DefaultableBoolean.True ? style | bit : style & ~bit;
    }

    public bool IsSameFont(FontData other)
    {
        return Name == other.Name && SizeInPoints == other.SizeInPoints && Bold == other.Bold && Italic == other.Italic
            && Strikeout == other.Strikeout && Underline == other.Underline;
    }

    /// <summary>
    /// Whether the base font with these settings (and scale) is font.
    /// </summary>
    public bool IsSameFont(Font baseFont, Font font, float scale)
    {
        using (Font f = CreateFont(baseFont, scale))
            return f.Name == font.Name && f.SizeInPoints == font.SizeInPoints && f.Style == font.Style;
    }

    public bool IsSameFont(Font baseFont, FontData other)
    {
        using (Font f = other.CreateFont(baseFont))
            return IsSameFont(baseFont, f, 1f);
    }

    public bool IsFontDifferentThanBase(Font baseFont)
    {
        return !IsSameFont(baseFont, baseFont, 1f);
    }
}
}
