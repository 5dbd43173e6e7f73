// Stand-in for the sign-in and leaderboard service (not rebuilt): signs in unless its own setting
// says that the player declines, keeps the best score of each board, prints what a player sees.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; internal set; } = new PlayGamesPlatform();

		/// <summary>The stand-in's own setting: the player turns the sign-in down.</summary>
		public bool PlayerDeclines;

		private bool _authenticated;
		private readonly SortedDictionary<string, long> _best = new SortedDictionary<string, long>();

		public bool IsAuthenticated() { return _authenticated; }

		public void Authenticate(Action<bool> callback)
		{
			_authenticated = !PlayerDeclines;
			Console.WriteLine(_authenticated ? "sign-in: signed in" : "sign-in: declined");
			callback(_authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if(_authenticated && (!_best.TryGetValue(board, out best) || score > best))
				_best[board] = score;
			callback(_authenticated);
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("leaderboard: " + (_best.Count == 0 ? "no scores" : string.Join(", ", _best.Select(b => b.Key + " " + b.Value))));
		}
	}
}
