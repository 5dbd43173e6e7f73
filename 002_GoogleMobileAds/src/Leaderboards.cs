/*
 * Keeps a local list of at most ten scores per board in a small text file, and passes scores and
 * leaderboard display to Google Play Games when signed in. Start loads the file. SubmitScore
 * inserts a score, sorts, trims, saves and reports it, and GetHighScore reads the first entry of a
 * list. All state is static, so every instance shares the same lists.
 */
using UnityEngine;
using GooglePlayGames;
using System.Collections.Generic;

public class Leaderboards : MonoBehaviour {
    private static string[] _androidLeaderboardID = new string[1] { "YOUR_LEADERBOARD_ID" };
    private static string[] _iosLeaderboardID     = new string[1] { "POP_THE_SUB_HIGHSCORE" };

    private static List<int>[] _localScores = new List<int>[3];
    private static int _totalBoards               = 3;
    private static int _maxScoresPerLeaderboard   = 10;
    private static int _version                   = 0;

    private void Start() {
        Load();
    }

    private void Update() {
    }

    private static void Authenticated(bool authenticated) {
        if (authenticated) {
            ShowLeaderboards(false);
        }
    }

    private static void ScoreReported(bool success) {
    }

    /// <summary>
    /// Shows the leaderboard UI only when already signed in. With authenticate true it starts
    /// sign-in instead, and on success Authenticated shows the UI without asking to sign in again.
    /// </summary>
    public static void ShowLeaderboards(bool authenticate) {
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else if (authenticate) {
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(Authenticated);
        }
    }

    public static void SubmitScore(int leaderboard, int score) {
        // Lists stay null until Load reads a file, so each slot is created here before use; Save
        // below needs all of them non-null.
        for (int i = 0; i < _totalBoards; ++i) {
            if (_localScores[i] == null)
                _localScores[i] = new List<int>();
        }

        _localScores[leaderboard].Add(score);
        _localScores[leaderboard].Sort(SortDescending);
        // Keeps at most 10 scores: adding an 11th and sorting leaves the lowest one last, and it
        // is dropped.
        while (_localScores[leaderboard].Count > _maxScoresPerLeaderboard) {
            _localScores[leaderboard].RemoveAt(_localScores[leaderboard].Count-1);
        }

        Save();

        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
            GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(
                score, _androidLeaderboardID[leaderboard], ScoreReported    
            );
        }
    }

    /// <summary>
    /// Comparison for List.Sort: a positive result puts a after b, so for a=5 and b=9 it returns 4
    /// and 9 comes first.
    /// </summary>
    public static int SortDescending(int a, int b) {
        return b-a;
    }

    public static int GetHighScore(int leaderboardIndex) {
        int score = 0;
        if (leaderboardIndex >= 0 && leaderboardIndex < _localScores.Length && _localScores[leaderboardIndex] != null && _localScores[leaderboardIndex].Count >= 1) {
            score = _localScores[leaderboardIndex][0];
        }
        return score;
    }

    #region Save and Load
	/// <summary>
	/// The file holds one value per line: the version, the number of boards, then for each board
	/// its score count followed by its scores.
	/// </summary>
	public static void Save() {
		System.IO.FileStream file	 = new System.IO.FileStream(Application.persistentDataPath + "/hs.dat", System.IO.FileMode.Create);
		System.IO.StreamWriter stream = new System.IO.StreamWriter(file);
		
		int leaderboards    = _localScores.Length;
        int scores;
		stream.WriteLine("" + _version);
		stream.WriteLine("" + leaderboards);
		for (int i = 0; i < leaderboards; ++i) {
            scores = _localScores[i].Count;
            stream.WriteLine(scores);
            for (int j = 0; j < scores; ++j) {
                stream.WriteLine(_localScores[i][j]);
            }
		}
		
		stream.Flush();
		file.Close();
	}
	
	public static void Load() {
		string path = Application.persistentDataPath + "/hs.dat";
		if (System.IO.File.Exists(path)) {
			System.IO.FileStream file		= new System.IO.FileStream(path, System.IO.FileMode.Open);
			System.IO.StreamReader stream	= new System.IO.StreamReader(file);

			// A file with a different version is skipped entirely, leaving the lists as they were.
			if (int.Parse(stream.ReadLine()) == _version) {
				int leaderboards = int.Parse(stream.ReadLine());
                _localScores = new List<int>[leaderboards];

				int scores;
				for (int i = 0; i < leaderboards; ++i) {
					scores = int.Parse(stream.ReadLine());
                    _localScores[i] = new List<int>();
					for (int j = 0; j < scores; ++j) {
						_localScores[i].Add(int.Parse(stream.ReadLine()));
					}
				}
			}
			file.Close();
		}
	}
    #endregion
}
