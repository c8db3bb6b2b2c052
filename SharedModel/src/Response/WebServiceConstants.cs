namespace SharedModel.Response
{
	/// <summary>
	/// Article type.
	/// </summary>
	public enum ArticleType
	{
		/// <summary>
		/// Explicit values fix the integers used on the wire, so reordering or renumbering would
		/// change meaning.
		/// </summary>
		Disease = 0,
		Diagnosis = 1,
		HealthyLife = 2,
		Favourite = 3
	}

	/// <summary>
	/// More resource type.
	/// </summary>
	public enum MoreResourceType
	{
		/// <summary>
		/// Explicit values are the exchanged integers; keep them stable when adding members.
		/// </summary>
		IslamicHistory = 0,
		IslamicScholars = 1,
		IslamicMedicine = 2,
		IslamicHealthGuide = 3,
		ArabMedicalPhilology = 4
	}
}
