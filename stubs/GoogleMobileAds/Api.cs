// Stand-in for Google's mobile ads SDK: the request and size types that the vendored client
// interfaces take. The SDK and its ad servers are not on this machine.
namespace GoogleMobileAds.Api
{
	/// <summary>The size of a banner.</summary>
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	/// <summary>A request for one ad.</summary>
	public class AdRequest
	{
	}
}
