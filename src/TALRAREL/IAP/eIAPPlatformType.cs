/*
 * Names the two store platforms, Google at zero and IOS at one.
 */
namespace TALRAREL.IAP
{
	public enum eIAPPlatformType
	{
		Google = 0,
		IOS = 1,
	}
}
