// Stand-in for the platform's book shop (DorlaTo.Shop's ShopService): search by filters and keyword, a book's
// detail with its related books, covers, the user's rented packages and the book download (the
// file's device and the file itself, on this stand-in's FTP server). The catalogue is the data
// list "commodities" [{com_id, com_name, com_type (1 e-book, 2 multimedia, 3 video, 24 tass),
// com_type_name, content_type, content_type_name, grade_level_id, grade_level, subject_id, subject,
// publisher_id, publisher, price, remark, keywords, relation_com_id ("id,id"), ID_ENTITY,
// filename, size, cover}]; "filename" and "cover" name files in the "files" folder beside the data
// file. "shopPackages" [{userID, COM_TYPE, ...}] holds rented packages: none unless a test adds one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace PlatformServer
{
    public partial class Program
    {
        private static readonly bool ShopRegistered = Register("sh_GetUserPackageList", (p, r) => new JObject
            {
                { "packageList", new JArray(List("shopPackages").Where(x => (string)x["userID"] == (string)p["userID"])) }
            })
            && Register("sh_GetCommidityList", ShopSearch)
            && Register("sh_GetCommidityDetail", ShopDetail)
            && Register("sh_GetCommidityEntityList", ShopEntities)
            && Register("sh_GetAvailableDeviceOfComByMap", ShopDevices)
            && RegisterPage("shop/picget.anys", ShopCover);

        private static JObject Commodity(string comId)
        {
            return List("commodities").OfType<JObject>().FirstOrDefault(c => comId != null && (string)c["com_id"] == comId);
        }

        private static string ShopFile(JObject commodity, string key)
        {
            string name = (string)commodity[key];
            return string.IsNullOrEmpty(name) ? null : Path.Combine(FtpRoot, Path.GetFileName(name));
        }

        /// <summary>
        /// An empty filter takes all; otherwise the commodity's value must equal it.
        /// </summary>
        private static bool ShopMatch(JObject param, string filter, JToken value)
        {
            string wanted = (string)param[filter];
            return string.IsNullOrEmpty(wanted) || wanted == (string)value;
        }

        /// <summary>
        /// One page (_APP_P_NO, _APP_P_ROW_SIZE) of the commodities of comType matching the grade,
        /// publisher, subject, type (content_type) and keyword (in the name or keywords).
        /// </summary>
        private static JToken ShopSearch(JObject param, HttpListenerRequest request)
        {
            string keyword = (string)param["keyword"] ?? "";
            var found = List("commodities").OfType<JObject>().Where(c => (string)c["com_type"] == (string)param["comType"]
                && ShopMatch(param, "gradeId", c["grade_level_id"]) && ShopMatch(param, "publisherId", c["publisher_id"])
                && ShopMatch(param, "subjectId", c["subject_id"]) && ShopMatch(param, "typeId", c["content_type"])
                && (((string)c["com_name"] ?? "").Contains(keyword) || ((string)c["keywords"] ?? "").Contains(keyword))).ToList();
            int size = Math.Max(1, (int?)param["_APP_P_ROW_SIZE"] ?? 20);
            int page = Math.Max(1, (int?)param["_APP_P_NO"] ?? 1);
            int pages = (found.Count + size - 1) / size;
            return new JObject
            {
                { "dataList", new JArray(found.Skip((page - 1) * size).Take(size).Select(c => new JObject
                    {
                        { "com_id", c["com_id"] }, { "com_name", c["com_name"] }, { "publisher", c["publisher"] },
                        { "sale_type", ((double?)c["price"] ?? 0) > 0 ? 2 : 1 }, { "content_type", (string)c["content_type"] }, { "content_type_name", c["content_type_name"] }
                    })) },
                { "pageData", new JObject
                    {
                        { "_APP_P_NO", page }, { "_APP_P_COUNT", pages }, { "_APP_RESULT_COUNT", found.Count }, { "_APP_P_ROW_SIZE", size },
                        { "_APP_P_L_NO", new JArray(Enumerable.Range(1, pages)) }
                    } }
            };
        }

        private static readonly string[] ShopDetailKeys = { "com_id", "com_name", "com_type", "com_type_name", "content_type", "content_type_name", "grade_level",
            "grade_level_id", "subject", "subject_id", "publisher", "publisher_id", "price", "remark", "keywords", "relation_com_id" };

        /// <summary>
        /// The commodity in the detail's upper-case keys.
        /// </summary>
        private static JObject ShopDetailOf(JObject commodity)
        {
            var detail = new JObject();
            foreach (var key in ShopDetailKeys.Where(k => commodity[k] != null))
            {
                detail[key.ToUpperInvariant()] = commodity[key];
            }
            detail["SALE_TYPE"] = ((double?)commodity["price"] ?? 0) > 0 ? 2 : 1;
            detail["ENTITY_PACKAGE_COUNT"] = commodity["filename"] == null ? 0 : 1;
            return detail;
        }

        /// <summary>
        /// The commodity and the ones its relation_com_id names.
        /// </summary>
        private static JToken ShopDetail(JObject param, HttpListenerRequest request)
        {
            var commodity = Commodity((string)param["comID"]);
            if (commodity == null)
            {
                return Error("shop_notfound");
            }
            var related = ((string)commodity["relation_com_id"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => Commodity(id.Trim())).Where(c => c != null);
            return new JObject
            {
                { "commidity", ShopDetailOf(commodity) },
                { "relationCommiditys", new JArray(related.Select(ShopDetailOf)) },
                { "commidityBookChapters", new JArray() }
            };
        }

        /// <summary>
        /// The commodity's file as its entity package (none when it has no file).
        /// </summary>
        private static JToken ShopEntities(JObject param, HttpListenerRequest request)
        {
            var commodity = Commodity((string)param["comID"]);
            if (commodity == null)
            {
                return Error("shop_notfound");
            }
            var list = new JArray();
            string file = ShopFile(commodity, "filename");
            if (file != null)
            {
                list.Add(new JObject
                {
                    { "id", commodity["ID_ENTITY"] ?? commodity["com_id"] }, { "comId", commodity["com_id"] }, { "fileName", commodity["filename"] },
                    { "size", (long?)commodity["size"] ?? (File.Exists(file) ? new FileInfo(file).Length : 0) }, { "platformType", "window" }
                });
            }
            return new JObject { { "dataList", list } };
        }

        /// <summary>
        /// Where the commodity's file is: this stand-in's FTP server (device type "0").
        /// </summary>
        private static JToken ShopDevices(JObject param, HttpListenerRequest request)
        {
            var commodity = Commodity((string)param["comID"]);
            var result = new JArray();
            if (commodity != null)
            {
                var devices = new JArray();
                if (commodity["filename"] != null)
                {
                    devices.Add(new JObject
                    {
                        { "ftpHost", "127.0.0.1" }, { "ftpPort", FtpPort.ToString() }, { "ftpUser", "shop" }, { "ftpPWD", "shop" }, { "deviceId", "shopftp" },
                        { "deviceName", "书城文件" }, { "deviceType", "0" }, { "relativeURL", "/" + Path.GetFileName((string)commodity["filename"]) }, { "ftpRelativeURL", "" }
                    });
                }
                result.Add(new JObject { { "bookID", commodity["com_id"] }, { "entityPackageId", commodity["ID_ENTITY"] ?? commodity["com_id"] }, { "devices", devices } });
            }
            return new JObject { { "result", result } };
        }

        /// <summary>
        /// A blank 1x1 image for a commodity without a cover file (as a shop shows "no cover").
        /// </summary>
        private static readonly byte[] NoCover = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        /// <summary>
        /// The commodity's cover file; a blank image when it has none; 404 for an unknown id.
        /// </summary>
        private static void ShopCover(HttpListenerContext context)
        {
            var commodity = Commodity(context.Request.QueryString["id"]);
            if (commodity == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            string file = ShopFile(commodity, "cover");
            Write(context.Response, "image/png", file != null && File.Exists(file) ? File.ReadAllBytes(file) : NoCover);
        }
    }
}
