/*
 * Holds an integer result code and an info text, both settable.
 */
using System.Dynamic;

namespace DorlaTo.Core.OAuth
{
    public class ResutlAnsyUser
    {
        public int result { get; set; }

        public string info { get; set; }
    }
}
