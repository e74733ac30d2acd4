/*
 * Reuses the decimal list editor for integers by converting arrays in both directions through
 * InputDecimals, with null passed through as null.
 */
using System;

namespace eMetaEdit2
{
	/// <summary>
	/// 整数の一覧を編集するダイアログ。FrmDecimalCollectionの入力を整数で受け渡しする。
	/// </summary>
	public class FrmInt32Collection : FrmDecimalCollection
	{
		public FrmInt32Collection()
		{
			this.Text = "Int32コレクション編集";
		}

		/// <summary>
		/// 入力値を受け渡しするプロパティ。小数部は切り捨てる。
		/// </summary>
		public int[] InputInt32s
		{
			get
			{
				if (InputDecimals == null)
				{
					return null;
				}
				// decimal.ToInt32 drops the fraction toward zero, so 2.9 gives 2 and -2.9 gives
				// -2. Values outside the Int32 range throw OverflowException.
				return Array.ConvertAll(InputDecimals, new Converter<decimal, int>(decimal.ToInt32));
			}
			set
			{
				InputDecimals = (value == null) ? null : Array.ConvertAll(value, new Converter<int, decimal>(Convert.ToDecimal));
			}
		}
	}
}
