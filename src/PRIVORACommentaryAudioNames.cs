/// <summary>
/// Constant names grouped in nested classes, which serve only as namespaces: CardName holds a path
/// prefix, and AudioName holds the names of the commentary audio clips. Because these are const
/// fields, their values are compiled into each caller, so changing a value means rebuilding every
/// assembly that uses it. Each identifier is the same as its value, except that a leading
/// underscore is added where the value starts with a digit, since a C# identifier cannot begin with
/// one. Callers are expected to join these names to their own load path.
/// </summary>
public sealed class PRIVORACommentaryAudioNames
{
    public sealed class CardName
    {
        /// <summary>
        /// The trailing slash lets a caller add a file name straight onto this prefix.
        /// </summary>
        public const string path = "CardName/";
    }
    public sealed class AudioName
    {
        /// <summary>
        /// The identifier gets an underscore that the value lacks, because an identifier cannot
        /// start with a digit; the value is the text the clip is looked up by.
        /// </summary>
        public const string _1_start_1_2 = "1_start_1_2";
        public const string _2_start_1_1 = "2_start_1_1";
        public const string _2_start_2_2 = "2_start_2_2";
        public const string _2_start_3_1 = "2_start_3_1";
        public const string _3_start_1_1 = "3_start_1_1";
        public const string _3_start_2_2 = "3_start_2_2";
        public const string _3_start_3_1 = "3_start_3_1";
        public const string _4_start_1_2 = "4_start_1_2";
        public const string _1_kickoff_1 = "1_kickoff_1";
        public const string _2_kickoff_1 = "2_kickoff_1";
        public const string _1_midfield_2 = "1_midfield_2";
        public const string _2_midfield_1 = "2_midfield_1";
        public const string _3_midfield_2 = "3_midfield_2";
        public const string _midfieldkickoff_1 = "midfieldkickoff_1";
        /// <summary>
        /// Here the value already starts with an underscore, so identifier and value match exactly.
        /// </summary>
        public const string _15___ = "_15___";
        public const string _16___ = "_16___";
        public const string _17take_ball_left = "_17take_ball_left";
        public const string _18take_ball_mid = "_18take_ball_mid";
        public const string _19take_ball_right = "_19take_ball_right";
        public const string _20___ = "_20___";
        public const string _21pass = "_21pass";
        public const string _22pass_miss = "_22pass_miss";
        public const string _23catch = "_23catch";
        public const string _24catch_area = "_24catch_area";
        public const string _25offside = "_25offside";
        public const string _26past = "_26past";
        public const string _27by_tackle = "_27by_tackle";
        public const string _28shot = "_28shot";
        public const string _29fierce_shot = "_29fierce_shot";
        public const string _30shot_miss = "_30shot_miss";
        public const string _31tackle = "_31tackle";
        public const string _32defence = "_32defence";
        public const string _33defence_bad = "_33defence_bad";
        public const string _34keeper_save = "_34keeper_save";
        public const string _35foul = "_35foul";
        public const string _36corner = "_36corner";
        public const string _37throw_in = "_37throw_in";
        public const string _38freekick = "_38freekick";
        public const string _39head_clear = "_39head_clear";
        public const string _40head_shoot = "_40head_shoot";
        public const string _41goal = "_41goal";
        public const string _42___ = "_42___";
        public const string _43___ = "_43___";
        public const string _44___ = "_44___";
        public const string _45___ = "_45___";
        public const string _46___ = "_46___";
        public const string _47___ = "_47___";
        public const string _48___ = "_48___";
        public const string _49___ = "_49___";
        public const string _50injury_time = "_50injury_time";
    }
}
