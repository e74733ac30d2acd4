namespace eMetaEdit2
{
	using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;

	/// <summary>
	/// EmXmlPrintDocument Ç÷ÇÃó™çûÇ›ÉNÉâÉX
	/// </summary>
	public class EmXmlPrintDocument : PrintDocument
	{
		/// <summary>
		/// ÇÙÇé¿çsóÒ
		/// </summary>
        private string _sXmlBuff = null;

		/// <summary>
		/// ÇÙÇéÉäÅ[É_
		/// </summary>
        private StringReader _sr = null;

		/// <summary>
		/// â¸èàóùÇÃìñÇΩÇËîªíË
		/// </summary>
		Font printFont = null;
		/// <summary>
		/// Tail of a line that did not fit in the last drawn rectangle; printed first on the next
		/// page, null when nothing is pending.
		/// </summary>
		string overflowText = null;

		/// <summary>
		/// ÉRÉìÉXÉgÉâÉNÉ^
		/// </summary>
        public EmXmlPrintDocument(string sXmlBuff)
        {
			// ÇÙÇé¿çsóÒÇÃê›íË
			_sXmlBuff = sXmlBuff;
			
			// â¸èàóùÇÃìñÇΩÇËîªíË
			printFont = new Font("ＭＳ Ｐゴシック", 10);
        }

		/// <summary>
		/// ÉvÉäÉìÉgäJén
		/// </summary>
		/// <param name="e"></param>
		protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e)
		{
            // The reader is recreated on each print run so a second print or preview starts again
            // from the top of the text.
            _sr = new StringReader(_sXmlBuff);

			base.OnBeginPrint (e);
		}

		/// <summary>
		/// ÉvÉäÉìÉçÉWÉbÉNèàóù
		/// </summary>
		/// <param name="ev"></param>
		protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs ev)
		{
			base.OnPrintPage(ev);
		
			float linesPerPage = 0;
			float yPos = 0;
			int count = 0;
			float leftMargin = ev.MarginBounds.Left;
			float topMargin = ev.MarginBounds.Top;
			string line=null;

			// ÉyÅ[ÉWì‡Ç…âΩçsìoòèÇ∑ÇÈÇ©åvéZ
			linesPerPage = ev.MarginBounds.Height / 
				printFont.GetHeight(ev.Graphics);

			// ç≈èâÇÃçs
			while((count < linesPerPage) && (overflowText != null))
			{
				yPos = topMargin + (count * 
					printFont.GetHeight(ev.Graphics));
				// PrintLine reassigns overflowText, so this loop ends once the remaining tail fits
				// or the page is full.
				int nLines = PrintLine(ev, overflowText, yPos);
				
				// Advances by wrapped lines, not by one, so a long line that wraps three times
				// takes three rows.
				count+=nLines;
			}

			// åJÇËï‘ÇµèàóùÇ≈èàóùÇ∑ÇÈçsÇë´ÇµçûÇ›
			while(count < linesPerPage && overflowText == null &&
				((line=_sr.ReadLine()) != null)) 
			{
				yPos = topMargin + (count * 
					printFont.GetHeight(ev.Graphics));
				int nLines = PrintLine(ev, line, yPos);
				count+=nLines;
			}

			// éüÇÃÉyÅ[ÉWÇÃóLñ≥
			if(overflowText != null || _sr.Peek() != -1)
			{
				// Another page follows while a line's tail is carried in overflowText or the reader
				// still holds lines, also when the tail of an earlier line filled this page.
				ev.HasMorePages = true;
			}
			else
			{
				ev.HasMorePages = false;
			}
		}

		/// <summary>
		/// àÛç¸èàóù
		/// </summary>
		/// <param name="e"></param>
		/// <param name="text"></param>
		/// <param name="yStartPos"></param>
		private int PrintLine(PrintPageEventArgs e, string text, float yStartPos)
		{
			Graphics g = e.Graphics;
			Margins margins = e.PageSettings.Margins;
			StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
			int linesFilled;
			int charactersFitted;
			RectangleF printbound =  new RectangleF(margins.Left, yStartPos, e.MarginBounds.Width, 
				e.MarginBounds.Bottom - yStartPos);

			// ï∂éöóÒÇÕÇ«ÇÃà íuÇ≈é˚Ç‹ÇÈÇ©ï\é¶
			g.MeasureString(text, printFont, printbound.Size, format, out charactersFitted, out linesFilled);
			// A rectangle reaching to the bottom margin lets MeasureString report the whole lines
			// that fit on the rest of the page; the remainder is saved as overflow.
			if(charactersFitted < text.Length) 
			{
				overflowText = text.Substring(charactersFitted);
			}
			else 
			{
				overflowText = null;
			}

			// à¯êî
			g.DrawString(text, printFont, Brushes.Black, printbound, format); 

			// åJÇËï‘Çµèàóùèáñ⁄
			if(linesFilled == 0)
				linesFilled = 1;

			// An empty line measures as zero lines but still takes one row of height.
			return linesFilled;
		}

		/// <summary>
		/// ÉvÉäÉìÉgèÌì¸
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEndPrint(System.Drawing.Printing.PrintEventArgs e)
		{
			base.OnEndPrint (e);
		}
	}
}
