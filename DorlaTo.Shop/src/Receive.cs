/*
 * Holds a result list in which each entry pairs a bookID and an entityPackageId with a list of
 * att_Down devices.
 */
using System.Collections.Generic;
using DorlaTo.Model.ServerModel;

namespace DorlaTo.Shop
{
    public class Receive
    {
        public List<resultClass> result; 
        public Receive()
        {

        }
    }
    public class resultClass
    {

        public string bookID;
        public string entityPackageId;
        public List<att_Down> devices;
    }
}
