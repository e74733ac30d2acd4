using Infragistics.Win;

namespace Infragistics.Win
{
	/// <summary>
	/// Used to describe the size of the borders that surround an object.
	/// </summary>
	public struct UIElementBorderWidths
	{
		#region Vars

		/// <summary>
		/// Plain mutable values with no validation; a default instance has all four widths set to
		/// zero.
		/// </summary>
		private int left;
		private int	top;
		private int	right;
		private int	bottom;

		#endregion Vars

		#region Left

		/// <summary>
		/// The width of the left border.
		/// </summary>
		public int Left
		{
			get
			{
				return this.left;
			}
			set
			{
				this.left = value;
			}
		}

		#endregion Left

		#region Top

		/// <summary>
		/// The height of the top border.
		/// </summary>
		public int Top
		{
			get
			{
				return this.top;
			}
			set
			{
				this.top = value;
			}
		}

		#endregion Top		

		#region Right

		/// <summary>
		/// The width of the right border.
		/// </summary>
		public int Right
		{
			get
			{
				return this.right;
			}
			set
			{
				this.right = value;
			}
		}

		#endregion Right

		#region Bottom

		/// <summary>
		/// The height of the bottom border.
		/// </summary>
		public int Bottom
		{
			get
			{
				return this.bottom;
			}
			set
			{
				this.bottom = value;
			}
		}

		#endregion Bottom
	}

}
