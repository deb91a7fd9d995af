// Stand-in for the Google Mobile Ads plug-in's AdRequest: the project calls nothing on it.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}
}
