/*
 * Turns the logged-in user's data into strings for the class room web page. These are a query
 * string of identity fields, and the joined classes as a comma list or a JSON array, both read
 * from the cached joined-class result. The static methods hold the logic, and the nested
 * JsClassRoomHelper and other callers only delegate to them. Failures while reading classes become
 * empty strings rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorlaTo.Common.Global;
using System.Runtime.InteropServices;
using DorlaTo.Model.Database;
using DorlaTo.ModelService;
using System.Windows.Forms;
using DorlaTo.Platform.Core;
using DorlaTo.Platform.Core.MVVM;
using System.IO;
using DorlaTo.Common.Res;

namespace DorlaTo.PersonalCenter
{
    /// <summary>
    /// 不要修改互动课堂的原生类 ClassRoomHelper，它是数字化教室用于交换数据的类。
    /// 互动课堂可能不会修改该文件，如果需要修改，必须在其他子类中修改，请不要修改该文件。
    /// </summary>
    [ComVisible( true )]
    public class ClassRoomHelper
    {
        #region public

        public void AddClass( string class_name, string class_num )
        {

        }

        /// <summary>
        /// Returns an empty string when no user is logged in; otherwise the pairs are joined as
        /// key=value with &amp; between them, for example
        /// uid=U1&amp;displayName=N&amp;sex=f&amp;role=teacher&amp;gids=A,B.
        /// </summary>
        public static string UserToQueryString()
        {
            app_user user = GlobalVariant.Instance.User;
            if( user != null )
            {
                Dictionary<string, string> constVarDic = new Dictionary<string, string>();
                constVarDic.Add( "uid", user.id );
                // A null or empty name falls back to the account.
                constVarDic.Add( "displayName", (user.name != null && !user.name.Equals( "" )) ? user.name : user.account );
                // Any sex value other than 0 maps to f.
                constVarDic.Add( "sex", user.sex == 0 ? "m" : "f" );
                // Only user types 26 and 27 get a role key; other types leave it out.
                if( user.user_type == 26 || user.user_type == 27 )
                    constVarDic.Add( "role", user.user_type == 26 ? "student" : "teacher" );

                var classIds = GetUserClassIds();
                // The gids key is left out when the user has no joined classes or reading them
                // failed.
                if( classIds.Length > 0 )
                {
                    constVarDic.Add( "gids", classIds );
                }


                string queryStr = "";
                int i = 0;
                foreach( KeyValuePair<string, string> item in constVarDic )
                {
                    if( i != 0 )
                        queryStr += "&";
                    queryStr = queryStr + item.Key + "=" + item.Value;
                    i++;
                }
                return queryStr;
            }
            return "";
        }

        /// <summary>
        /// 获取用户的班级参数为,分割的字符串
        /// </summary>
        /// <returns></returns>
        private static string GetUserClassIds()
        {
            try
            {
                var joined = ClassSpaceSvrManager.GetJoinClassCached();
                StringBuilder ret = new StringBuilder();
                foreach( var item in joined.result )
                {
                    // Commas go only between items, so classes A and B give A,B.
                    if( ret.Length != 0 )
                        ret.Append( ',' );
                    ret.Append( item.class_num );
                }
                return ret.ToString();
            }
            catch
            {
                // A failure reading the cache yields an empty string, which makes
                // UserToQueryString drop gids.
                return "";
            }

        }
        /// <summary>
        /// 获取登陆者的班级列表
        /// </summary>
        /// <returns></returns>
        public static string GetClassList()
        {

            try
            {
                var joined = ClassSpaceSvrManager.GetJoinClassCached();
                StringBuilder ret = new StringBuilder();
                ret.Append( '[' );

                int i = 0;
                foreach( var item in joined.result )
                {
                    if( i != 0 )
                        ret.Append( ',' );
                    // Each class becomes {"id":"...","displayName":"..."} with values escaped by
                    // JavaScriptStringEncode, so quotes or backslashes in names cannot break the
                    // JSON; no classes gives [].
                    ret.Append( "{\"id\":\"" );
                    ret.Append( System.Web.HttpUtility.JavaScriptStringEncode( item.class_num ) );
                    ret.Append( "\",\"displayName\":\"" );
                    ret.Append( System.Web.HttpUtility.JavaScriptStringEncode( item.class_name ) );
                    ret.Append( "\"}" );

                    i++;
                }

                ret.Append( ']' );
                return ret.ToString();
            }
            catch
            {
                // On failure the caller gets an empty string, not an empty array.
                return "";
            }
        }

        public static string GetSettingsPageUrl()
        {
            // Builds a file URI for the settings page under the application's base directory.
            return new Uri( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "tool/ClassRoom/settings.html" ) ).ToString();
        }


        /// <summary>
        /// Exposes the helpers under lower camel case names; each method only forwards to the
        /// matching static member.
        /// </summary>
        class JsClassRoomHelper
        {
            public string getLoginQueryString()
            {
                return ClassRoomHelper.UserToQueryString();
            }

            public string getClassList()
            {
                return ClassRoomHelper.GetClassList();
            }

            public string getSettingsPageUrl()
            {
                return ClassRoomHelper.GetSettingsPageUrl();
            }

            public string getCurrentClassRoomHost()
            {
                return ClassSpaceSvrManager.GetCurrentClassRoomHost();
            }
        }
        #endregion


    }
}
