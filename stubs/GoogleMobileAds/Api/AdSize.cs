// Stand-in for the Google Mobile Ads plug-in's AdSize: the project calls nothing on it.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}
}
