// Stand-in for the platform's common API types (not rebuilt), named only by the Stats interfaces,
// which nothing calls: empty.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public interface PendingResult<R>
	{
	}

	public class GoogleApiClient
	{
	}
}
