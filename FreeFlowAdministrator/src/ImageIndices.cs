namespace FreeFlowAdministrator
{
	// Indexes into the main window's tree image list (39 images, 0 to 38). The adaptors that
	// return a bare number use the indexes not named here.

	public enum ImageIndices
	{
		Procedures = 1,
		Lock = 9,
		Logo = 11,
		BugError = 12,
		Bug = 13
	}

	public enum StandardImageIndex
	{
		DesignerLog = 15,
		Folder = 16,
		Procedure = 17,
		AdminForm = 18,
		Form = 19
	}

	public enum IconType
	{
		SearchConfiguration = 20,
		ITypeTable = 21
	}

	/// <summary>
	/// Inside this namespace the name ImageList means this enum; the WinForms ImageList is
	/// written in full (System.Windows.Forms.ImageList).
	/// </summary>
	public enum ImageList
	{
		Script = 22,
		Property = 23,
		FormClosed = 28,
		ReportLibrary = 33,
		Activity = 34
	}
}
