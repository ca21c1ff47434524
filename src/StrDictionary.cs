/// <summary>
/// 字典表,也就是 t_str_dictionary的 实体
/// </summary>
 public class StrDictionary : CCTableEnity
    {
        /// <summary>
        /// Row of the string dictionary table, looked up by id.
        /// </summary>
        [CCTableCol]
        public int id;

        [CCTableCol]
        public string desc;

        [CCTableCol]
        public string word;
    }
