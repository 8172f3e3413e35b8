/*
 * Installs an assembly file into the Global Assembly Cache using the EnterpriseServices Publish
 * helper.
 */
namespace Jalberia.Hippocrates.LiveUpdate
{
	public sealed class AssemblyUtils
	{
		public static void RegisterToGAC(string aAssemblyFileName)
		{
			System.EnterpriseServices.Internal.Publish publish = new System.EnterpriseServices.Internal.Publish ();
			publish.GacInstall(aAssemblyFileName);
		}
	}

}
