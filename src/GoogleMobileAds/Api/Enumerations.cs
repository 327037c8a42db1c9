/*
 * Defines banner placement values and gender values, each with an explicit integer code.
 */
namespace GoogleMobileAds.Api{
	public enum AdPosition
	{
		Top=0,
		Bottom=1
	};
	public enum Gender
	{
		Unknown=0,
		Male=1,
		Female=2
	};
}
