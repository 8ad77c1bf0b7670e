// Stand-in for FMODUnity.RuntimeUtils (FMOD for Unity): loads the native FMOD libraries in order; there are none here.
namespace FMODUnity
{
	public static class RuntimeUtils
	{
		public static void EnforceLibraryOrder() { }
	}
}
