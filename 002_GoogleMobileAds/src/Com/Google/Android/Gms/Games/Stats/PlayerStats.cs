using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Common;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Interface exposing information about the state of a player in a game.
	/// </summary>
	public interface PlayerStats
	{
		/// <summary>
		/// Return the average length of a player session in minutes.
		/// </summary>
		/// <returns>
		/// A value of -1.0f, indicates that this value could not be computed. Values of -1.0f or
		/// greater are a valid average session length.
		/// </returns>
		float getAverageSessionLength();
		
		/// <summary>
		/// Return the number of days since the player last played this game.
		/// </summary>
		/// <returns>
		/// Values of -1 indicate that the age could not be determined. Values of -1 or greater are a
		/// valid days since last played value.
		/// </returns>
		int getDaysSinceLastPlayed();
		
		/// <summary>
		/// Return the number of purchases this player has made.
		/// </summary>
		/// <returns>
		/// Values of -1 indicate that the value could not be determined. Values of -1 or greater are
		/// a valid value for the number of purchases.
		/// </returns>
		int getNumberOfPurchases();
		
		/// <summary>
		/// Return the number of sessions played by this player.
		/// </summary>
		/// <returns>
		/// Values of -1 indicate that the value could not be determined. Values of -1 or greater are
		/// a valid value for the number of sessions.
		/// </returns>
		int getNumberOfSessions();
		
		/// <summary>
		/// Return session percentile for the player within this game.
		/// </summary>
		/// <returns>
		/// A value of -1.0f indicates that this value could not be computed. Values of -1.0f or
		/// greater are a valid session percentile.
		/// </returns>
		float getSessionPercentile();
		
		/// <summary>
		/// Return spend percentile for the player within this game.
		/// </summary>
		/// <returns>
		/// A value of -1.0f indicates that this value could not be computed. Values of -1.0f or
		/// greater are a valid spend percentile.
		/// </returns>
		float getSpendPercentile();
	}
}
