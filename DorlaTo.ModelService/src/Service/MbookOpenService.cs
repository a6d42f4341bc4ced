/*
 * Produces the address used to open the multimedia book belonging to the commodity that was
 * current when this service was built. GetCoursecode finds the chapter.xml file that sits beside
 * the user's current chapter and reads the book id and label from its first entry. GetUrl asks the
 * server for the address, while SetUrl composes one locally with an MD5 signature. Title is only
 * filled as a side effect of those lookups.
 */
using log4net;
using System;
using System.Security.Cryptography;
using System.Text;
using DorlaTo.Common.Catelog;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Global;
using DorlaTo.Model.CommidityModel;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using DorlaTo.Platform.Core.App;
using System.Collections.Generic;
namespace DorlaTo.ModelService.Service
{
    public class MbookOpenService
    {
        /// <summary>
        /// Holds the Clone() result taken once in the constructor, so later lookups use that
        /// snapshot.
        /// </summary>
        private CurrentCommidity m_CurrentCommidity;
        ILog _logger = LogManager.GetLogger("MbookOpenService");
        /// <summary>
        /// Written only by GetCoursecode.
        /// </summary>
        string _title;

        public MbookOpenService()
        {
            m_CurrentCommidity=CommityService.Instance.CurrentCommidity.Clone();
        }
  
        /// <summary>
        /// Null until GetUrl or SetUrl has run GetCoursecode successfully.
        /// </summary>
        public string Title
        {
            get { return _title; }
        }

        /// <summary>
        /// 得到多媒体地址
        /// </summary>
        /// <returns></returns>
        private string SetUrl()
        {
            //地址由bookID,userId,md5组成
            string bookID= GetCoursecode();
            // The base comes from the wysUrl setting or its default, and the signature is the
            // uppercase MD5 of "MIMELIO_{userId}_{bookId}".
            return string.Format(ConfigAppSettingsHelper.GetStringValue("wysUrl","http://ebook.example/")+"gdBookWS/SHlogin.do?source=MIMELIO&account={0}&bookId={1}&MD5={2}",
                GlobalVariant.Instance.User.id,
                bookID,
                 MD5Encrypt("MIMELIO_"+GlobalVariant.Instance.User.id+"_"+bookID  ));
           
        }
        /// <summary>
        /// type is appended directly after the book id, so the caller must include its own
        /// "&amp;name=value" form; null appends nothing.
        /// </summary>
        public string GetUrl(string type=null)
        {
            string result = null;
            try
            {

              string  bookID = GetCoursecode();
                HttpWebRequest wr = (HttpWebRequest)System.Net.WebRequest.Create(string.Format("{0}account/shop_queryMultimediaUserUrl.anys?bookId={1}{2}",
                    MyApp.HostUri, bookID,type));
                string back = new StreamReader(wr.GetResponse().GetResponseStream()).ReadToEnd();
                result = ((dynamic)JsonConvert.DeserializeObject(back)).multimediaUserUrl;
            }
            catch (Exception ex)
            {
                // Any failure, including a bad chapter path or JSON without the expected shape, is
                // logged and leaves result null.
                _logger.ErrorFormat( "{0}:{1}","多媒体书地址获取失败",ex.Message);
            }
            return result;
        }
        /// <summary>
        /// 利用MD算法得到密文
        /// </summary>
        /// <param name="pToEncrypt"></param>
        /// <returns></returns>
        public string MD5Encrypt(string pToEncrypt)
        {
            MD5CryptoServiceProvider mdS = new MD5CryptoServiceProvider();
            byte[] inputBye;
            byte[] outputBye;

            inputBye = Encoding.UTF8.GetBytes(pToEncrypt);
            outputBye = mdS.ComputeHash(inputBye);

            string strResult = "";
            for (int i = 0; i < outputBye.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, so the 16-byte hash gives 32
                // characters, e.g. byte 0x0A gives "0a".
                strResult = strResult + outputBye[i].ToString("x2");
            }
            // Uppercasing turns "0a" into "0A", so the signature is uppercase hex.
            return strResult.ToUpper();

        }

        /// <summary>
        /// 当前的课程code
        /// </summary>
        /// <returns></returns>
        private string GetCoursecode()
        {
            // Replaces the file name of the current chapter path with chapter.xml. For example,
            // "D:\b1\c3\p.xml" becomes "D:\b1\c3\chapter.xml". A path without a backslash makes
            // Substring throw.
            string str = m_CurrentCommidity.MultimediaBookModel.UserCurrentChapter.Substring(0, m_CurrentCommidity.MultimediaBookModel.UserCurrentChapter.LastIndexOf("\\")) + @"\chapter.xml";
            List<Charpter> chaps = CatelogHelper.GetInstance().LoadBookCatelogEx(str);
            // Only the first chapter is read, so an empty catalogue throws here.
            string bookID = chaps[0].BookId;
            _title = chaps[0].label;
            return bookID;
        }
    }
}
