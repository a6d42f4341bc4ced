/*
 * Shared helpers for copying database records and for shortening text to a pixel width. The Clone
 * methods map a record onto a new object of the same type through EmitMapper's default mapper
 * manager. StringFormat measures text with GDI+ to fit a string into a label, keeping its head and
 * tail around an ellipsis when it can, and only the head otherwise.
 */
using System.Security.Cryptography;
using DB = DorlaTo.Model.Database;
using EmitMapper;
using System.Drawing;

namespace DorlaTo.BookPack.Utility
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public class ComUtility
    {
        #region 复制数据

        /// <summary>
        /// 复制产品表
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static DB.commidity CloneCommidity(DB.commidity src)
        {
            // Returns a new commidity whose members EmitMapper copies from src; the other Clone
            // methods follow the same pattern for their own types.
            return ObjectMapperManager.DefaultInstance.GetMapper<DB.commidity, DB.commidity>().Map(src);
            
        }

        /// <summary>
        /// 复制Commidity_Book表
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static DB.commidity_book CloneCommidity_book(DB.commidity_book src)
        {
            return ObjectMapperManager.DefaultInstance.GetMapper<DB.commidity_book, DB.commidity_book>().Map(src);
            
        }

        /// <summary>
        /// 复制资源表
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static DB.resource CloneResource(DB.resource src)
        {
            return ObjectMapperManager.DefaultInstance.GetMapper<DB.resource, DB.resource>().Map(src);
           
        }

        /// <summary>
        /// 复制应用用户表
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static DB.app_user CloneApp_user(DB.app_user src)
        {
            return ObjectMapperManager.DefaultInstance.GetMapper<DB.app_user, DB.app_user>().Map(src);
           
        }

        #endregion

        public static string StringFormat(Graphics g, Font ft, string str, float width, int prefixCount)
        {
            SizeF sf = g.MeasureString(str, ft);
            // Text that already fits is returned unchanged.
            if (sf.Width <= width)
            {
                return str;
            }

            string resultString = "";
            bool needSuffix = false;
            SizeF subSf = new SizeF(0f, 0f);
            // A prefix is tried only when the string is longer than prefixCount characters;
            // otherwise the head-only branch runs.
            if (prefixCount < str.Length)
            {
                resultString = str.Substring(0, prefixCount) + "...";
                subSf = g.MeasureString(resultString, ft);
                needSuffix = true;
            }
            if (needSuffix && subSf.Width < width)
            {
                string subStr = "";
                float subWidth = width - subSf.Width;
                int index = str.Length - 1;
                // Walks back from the last character, prepending one at a time until the tail
                // reaches the width left after the prefix and ellipsis; index++ then drops the
                // character that crossed that width.
                for (; index > 0; index--)
                {
                    subStr = str[index].ToString() + subStr;
                    subSf = g.MeasureString(subStr, ft);
                    if (subSf.Width >= subWidth)
                    {
                        index++;
                        break;
                    }
                }
                resultString += str.Substring(index);
                return resultString;
            }
            else
            {
                // Used when there is no prefix, or when the prefix plus ellipsis is already too
                // wide. Characters are added from the start until they fill the width left beside
                // the ellipsis, and the character that crossed that width is left out before "..."
                // is appended.
                string subStr = "";
                subSf = g.MeasureString("...", ft);
                float subWidth = width - subSf.Width;
                int index = 0;
                for (; index < str.Length; index++)
                {
                    subStr += str[index].ToString();
                    subSf = g.MeasureString(subStr, ft);
                    if (subSf.Width >= subWidth)
                    {
                        break;
                    }
                }
                resultString = str.Substring(0, index) + "...";
                return resultString;
            }
        }
    }
}
