/*
 * Gives shared access to the assembly's embedded resources. The ResourceManager is created on
 * first use and then reused, and each image property looks up its named entry through that
 * manager.
 */
namespace FreeFlowAdministrator.Properties
{
	/// <summary>
	/// The program's images, read from the embedded FreeFlowAdministrator.Properties.Resources.resources.
	/// </summary>
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceManager;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceManager == null)
					resourceManager = new System.Resources.ResourceManager("FreeFlowAdministrator.Properties.Resources", typeof(Resources).Assembly);
				return resourceManager;
			}
		}

		internal static System.Drawing.Bitmap copy1
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("copy1"); }
		}
	}
}
