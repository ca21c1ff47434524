     /// <summary>
     /// Network entity whose CCTableCol fields hold rote, cost, rateValue, mopupCost and golden
     /// bounds. Note that maxGolden is a float while minGolden is an int.
     /// </summary>
     public class GoldenRote : CCAsyncNetEntity
     {
		[CCTableCol]
        public int rote;
		[CCTableCol]
        public int cost;
		[CCTableCol]
        public float rateValue;
		[CCTableCol]
        public int mopupCost;
		[CCTableCol]
		public int minGolden;
		[CCTableCol]
		public float maxGolden;

     }
