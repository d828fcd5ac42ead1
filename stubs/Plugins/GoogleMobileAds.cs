// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api), written from what the game's files name;
// not the plugin's code. Only the vendored client interfaces name these two types, as parameter types.
namespace GoogleMobileAds.Api
{
	/// <summary>The size of a banner ad.</summary>
	public class AdSize { }

	/// <summary>A request for an ad.</summary>
	public class AdRequest { }
}
