     /// <summary>
     /// Carries the reply values one, two, three and isFinish, plus the team id and
     /// sameBallerNumber sent in requests.
     /// </summary>
     public class MatchGolden : CCAsyncNetEntity
     {
		[CCAsyncResponse]
		public int one;
		[CCAsyncResponse]
		public int two;
		[CCAsyncResponse]
		public int three;
		[CCAsyncResponse]
		public int isFinish;

		[CCAsyncRequest]
        public int goldenAwardsTeamId;
		[CCAsyncRequest]
        public int sameBallerNumber;
     }
