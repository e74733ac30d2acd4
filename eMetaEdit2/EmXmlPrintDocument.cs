namespace eMetaEdit2
{
	using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;

	/// <summary>
	/// XML テキストを印刷するドキュメント
	/// </summary>
	public class EmXmlPrintDocument : PrintDocument
	{
		/// <summary>
		/// 印刷する文字列
		/// </summary>
        private string _sXmlBuff = null;

		/// <summary>
		/// 印刷する文字列のリーダ
		/// </summary>
        private StringReader _sr = null;

		/// <summary>
		/// 印刷フォント
		/// </summary>
		Font printFont = null;
		/// <summary>
		/// Tail of a line that did not fit in the last drawn rectangle; printed first on the next
		/// page, null when nothing is pending.
		/// </summary>
		string overflowText = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
        public EmXmlPrintDocument(string sXmlBuff)
        {
			// 印刷する文字列の設定
			_sXmlBuff = sXmlBuff;
			
			// 印刷フォント
			printFont = new Font("ＭＳ Ｐゴシック", 10);
        }

		/// <summary>
		/// プリント開始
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
		/// ページの印刷処理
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

			// ページ内に何行印刷できるか計算
			linesPerPage = ev.MarginBounds.Height / 
				printFont.GetHeight(ev.Graphics);

			// 最初の行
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

			// 繰り返し処理で次の行を読み込んで印刷
			while(count < linesPerPage && overflowText == null &&
				((line=_sr.ReadLine()) != null)) 
			{
				yPos = topMargin + (count * 
					printFont.GetHeight(ev.Graphics));
				int nLines = PrintLine(ev, line, yPos);
				count+=nLines;
			}

			// 次のページの有無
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
		/// 印刷処理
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

			// 文字列がどの位置まで収まるか計測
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

			// 描画
			g.DrawString(text, printFont, Brushes.Black, printbound, format); 

			// 使った行数
			if(linesFilled == 0)
				linesFilled = 1;

			// An empty line measures as zero lines but still takes one row of height.
			return linesFilled;
		}

		/// <summary>
		/// プリント終了
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEndPrint(System.Drawing.Printing.PrintEventArgs e)
		{
			base.OnEndPrint (e);
		}
	}
}
