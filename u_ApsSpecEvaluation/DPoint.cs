/// <summary>
/// 2次元座標(double)
/// </summary>
internal struct DPOINT
{
	public double x;
	public double y;

	/// <summary>
	/// Stores both arguments unchanged; the fields stay public and writable afterwards.
	/// </summary>
	public DPOINT(double dblXIn, double dblYIn)
	{
		x = dblXIn;
		y = dblYIn;
	}
}

/// <summary>
/// 3次元座標(double)
/// </summary>
internal struct D3POINT
{
	public double x;
	public double y;
	public double z;

	/// <summary>
	/// Same as the DPOINT constructor with z added; no value is checked or scaled.
	/// </summary>
	public D3POINT(double dblXIn, double dblYIn, double dblZIn)
	{
		x = dblXIn;
		y = dblYIn;
		z = dblZIn;
	}
}
