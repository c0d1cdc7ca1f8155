namespace MelveTia {
	/// <summary>
	/// This enumeration defines the different areas where a sponsor may be used
	/// </summary>
	public enum SponsorUseType {
		/// <summary>
		/// Start walk
		/// </summary>
		START_WALK_SCREEN = 1,
		/// <summary>
		/// During walk
		/// </summary>
		DURING_WALK_SCREEN = 2,
		/// <summary>
		/// Map
		/// </summary>
		MAP_SCREEN = 3
	}
}
