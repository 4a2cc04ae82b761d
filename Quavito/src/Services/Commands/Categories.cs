namespace Quavito.Services.Commands
{
	/// <summary>
	/// Describes the command categories.
	/// </summary>
	public sealed class Categories
	{
		#region Command categories

		/// <summary>
		/// Command category.
		/// </summary>
		public const int Create = 100;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Edit = 150;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Delete = 200;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Change = 300;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Remove = 350;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Refresh = 400;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Save = 500;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Undo = 600;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Redo = 700;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Copy = 800;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Clone = 900;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Print = 950;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Configure = 1000;
	
		/// <summary>
		/// Command category.
		/// </summary>
		public const int Customize = 1100;

		#endregion
	}
}
