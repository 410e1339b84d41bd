namespace System.Windows
{
	/// <summary>
	/// Thickness struct
	/// </summary>
	public struct Thickness
	{
		/// <summary>
		/// Constructor for uniform Thickness.
		/// </summary>
		/// <param name="uniformLength">Uniform length which applies to all sides of Thickness.</param>
		public Thickness( double uniformLength )
			: this()
		{
			Bottom = uniformLength;
			Left = uniformLength;
			Right = uniformLength;
			Top = uniformLength;
		}

		/// <summary>
		/// Bottom (Read-Write).
		/// </summary>
		public double Bottom { get; set; }

		/// <summary>
		/// Left (Read-Write).
		/// </summary>
		public double Left { get; set; }

		/// <summary>
		/// Right (Read-Write).
		/// </summary>
		public double Right { get; set; }

		/// <summary>
		/// Top (Read-Write).
		/// </summary>
		public double Top { get; set; }

		/// <summary>
		/// Compares two Thickness instances for exact equality.
		/// </summary>
		/// <param name="a">A first instance to compare.</param>
		/// <param name="b">A second instance to compare.</param>
		/// <returns>Whether or not the instances are equal.</returns>
		public static bool operator ==( Thickness a, Thickness b )
		{
			// Exact double comparison, so values differing by any rounding error count as
			// different, and a NaN side makes two thicknesses unequal.
			return a.Bottom == b.Bottom
					&& a.Left == b.Left
					&& a.Top == b.Top
					&& a.Right == b.Right;
		}

		/// <summary>
		/// Compares two Thickness instances for exact inequality.
		/// </summary>
		/// <param name="a">A first instance to compare.</param>
		/// <param name="b">A second instance to compare.</param>
		/// <returns>Whether or not the instances are inequal.</returns>
		public static bool operator !=( Thickness a, Thickness b )
		{
			// Always the negation of ==, written by grouping three sides and checking Right apart.
			return !( a.Bottom == b.Bottom
						&& a.Left == b.Left
						&& a.Top == b.Top ) ||
					!( a.Right == b.Right );
		}
	}

}
