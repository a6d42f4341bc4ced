/*
 * Holds a book's chapter list and its per-chapter topics. Each level keeps both typed lists and
 * raw JSON strings.
 */
using System.Collections.Generic;
using DorlaTo.Model.ServerModel;

namespace DorlaTo.Homework.NewHomeWork
{
    public class BookTopic
    {
        public string bookid { get; set; }

        public List<TEXTBOOK_CHAPTER> cps { get; set; }
        public string cpjson { get; set; }

        public List<CharpterTopic> chapters { get; set; }

    }
    public class CharpterTopic
    {
        public string cp { get; set; }
        public string topicjson { get; set; }

        public List<TopicModel> topics;
    }
}
