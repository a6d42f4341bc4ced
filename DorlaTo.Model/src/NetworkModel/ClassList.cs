/*
 * Response shapes for a class listing: an array of ClassInfo with a count and a result code. Each
 * entry carries the class id, name, member number, creator and a numeric creation time.
 */
namespace DorlaTo.Model.NetworkModel
{
  public  class ClassList
    {
        public ClassInfo[] result { get; set; }

        public int count { get; set; }

        public int _APP_RESULT_OPT_CODE { get; set; }
    }

  public class ClassInfo
  {
      public long create_time { get; set; }
      public string class_id { get; set; }
      public string class_name { get; set; }
      public int class_num { get; set; }
      public string s_creator { get; set; }
      public int s_creator_id { get; set; }
  }

    
}
