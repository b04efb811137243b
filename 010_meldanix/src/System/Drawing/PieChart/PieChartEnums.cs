namespace System.Drawing.PieChart
{
	/// <summary>
	/// Represents the different Edge Color types
	/// </summary>
	public enum EdgeColorType
	{
		/// <summary>
		/// Values come from declaration order, so adding styles mid-list renumbers the ones after
		/// them.
		/// </summary>
		NoEdge,
		SystemColor,
		SurfaceColor,
		DarkerThanSurface,
		DarkerDarkerThanSurface,
		LighterThanSurface,
		LighterLighterThanSurface,
		Contrast,
		EnhancedContrast,
		FullContrast
	}

	/// <summary>
	/// Represents the Shadow Styles
	/// </summary>
	public enum ShadowStyle
	{
		/// <summary>
		/// NoShadow is zero, so it is the default.
		/// </summary>
		NoShadow,
		UniformShadow,
		GradualShadow
	}
}
