using System;
using DorlaTo.Common.ICore;

namespace DorlaTo.Common
{
    /// <summary>
    /// 公共定义类；
    /// </summary>
    public static class CommonStringDefinition
    {
        /// <summary>
        /// 加密模块；
        /// </summary>
        public const string CRYPTO = "crypto";

        /// <summary>
        /// Win32 模块
        /// </summary>
        public const string WIN32 = "win32";

        /// <summary>
        /// 配置模块
        /// </summary>
        public const string CONFIG = "config";

        /// <summary>
        /// data access object module
        /// </summary>
        public const string DAO = "dao";

        /// <summary>
        /// custom control module
        /// </summary>
        public const string CONTROL = "CustomControl";

        /// <summary>
        /// http监听
        /// </summary>
        public const string HTTPMONITOR = "httpmonitor";

        /// <summary>
        /// 上学客户端内容表里相应字段的值
        /// </summary>
        public const int CONTENT_TYPE_WORK = 904;

        /// <summary>
        /// 上学客户端内容表里相应字段的值
        /// </summary>
        public const int CONTENT_TYPE_SHANGXUE = 470;


        /// <summary>
        /// 上学客户端书的Sign
        /// </summary>
        public const string COMMIDITY_SIGN_BOOK = "book";

        /// <summary>
        /// 上学移动书包的Sign
        /// </summary>
        public const string COMMIDITY_SIGN_MBOOK = "mbook";

        /// <summary>
        /// 拓展包的Sign
        /// </summary>
        public const string COMMIDITY_SIGN_EXCRESOURCE = "excr";

        /// <summary>
        /// 教案的Sign
        /// </summary>
        public const string COMMIDITY_SIGN_ASSBOOK = "tass";

        /// <summary>
        /// 备课夹的Sign
        /// </summary>
        public const string COMMIDITY_SIGN_CLASSES = "classes";

        /// <summary>
        /// 集体备课的Sign
        /// </summary>
        public const string COMMIDITY_SIGN_TEACHPROJECT = "ucl";
        /// <summary>
        /// 上学客户端里相应字段的值
        /// </summary>
        public const int COMMIDITY_TYPE_BOOK = 1;

        /// <summary>
        /// 上学移动书包里相应内容
        /// </summary>
        public const int COMMIDITY_TYPE_MBOOK = 2;

        /// <summary>
        /// 拓展包类型
        /// </summary>
        public const int COMMIDITY_TYPE_EXCRESOURCE = 3;

        /// <summary>
        /// 教案类型
        /// </summary>

        public const int COMMIDITY_TYPE_ASSBOOK = 24;

        /// <summary>
        /// 集体备课类型
        /// </summary>

        public const int COMMIDITY_TYPE_TEACHPROJECT = 1000;


        /// <summary>
        /// 工作版专用
        /// </summary>
        public const long COMMIDITY_CONTENTTYPE = 904;

        /// <summary>
        /// 微课堂专用
        /// </summary>
        public const long COMMIDITY_CONTENTTYPE_WEIKETANG = 805;

        /// <summary>
        /// 英语周刊专用
        /// </summary>
        public const long COMMIDITY_CONTENTTYPE_ENGLISHWEEK = 1100;

        /// <summary>
        /// 微电台类型
        /// </summary>
        public const long COMMIDITY_CONTENTTYPE_WKO = 806;

        /// <summary>
        /// 上学包类型
        /// </summary>
        public const long COMMIDITY_ASSBOOK_SXMOVE = 470;

        /// <summary>
        /// 进行进度
        /// </summary>
        public const long COMMIDITY_ASSBOOK_JINXING = 960;

        /// <summary>
        /// 平台信息，目前只保留了window和android
        /// </summary>
        public const int COMMIDITY_PLARTFORM_WINDOW = 901;

        /// <summary>
        /// 平台 android
        /// </summary>
        public const int COMMIDITY_PLARTFORM_ANDROID = 902;

        /// <summary>
        /// 平台 android win
        /// </summary>
        public const int COMMIDITY_PLARTFORM_ALL = 903;
        /// <summary>
        /// 商品子类型
        /// </summary>
        public const int COMMIDITY_SUBTYPE_OTHER = 801;

        /// <summary>
        /// 电子书
        /// </summary>
        public const int COMMIDITY_SUBTYPE_EPUBBOOK = 802;

        /// <summary>
        /// pdf书
        /// </summary>
        public const int COMMIDITY_SUBTYPE_PDFBOOK = 803;

        /// <summary>
        /// 交互书
        /// </summary>
        public const int COMMIDITY_SUBTYPE_INTERBOOK = 804;

        /// <summary>
        /// 微课
        /// </summary>
        public const int COMMIDITY_SUBTYPE_TEACHVIDEO = 805;

        /// <summary>
        /// 微课
        /// </summary>
        public const int COMMIDITY_SUBTYPE_WKO = 806;

        /// <summary>
        /// 百度文库
        /// </summary>
        public const int COMMIDITY_SUBTYPE_BDWX = 198;

        /// <summary>
        /// 上学包子类型
        /// </summary>
        public const int COMMIDITY_SUBTYPE_SXMOVE = 470;

        /// <summary>
        /// 微音视
        /// </summary>
        public const int COMMIDITY_SUBTYPE_WYS = 1120;

        /// <summary>
        /// 资源包
        /// </summary>
        public const int PACKAGE_TYPE_RESOURCE = 10;

        /// <summary>
        /// 默认用户
        /// </summary>
        public const string DEFAULT_USER_ID = "10000";

        /// <summary>
        /// 记录状态，用 record & mask = value ==> true 表示在record里设置了value
        /// </summary>
        public const long COMMIDITY_DATA_STATUS_MASK_DELETE = 15L;
        /// <summary>
        /// Delete state uses the low four bits: status &amp; 15 == 1 means deleted. Example: status
        /// 0x51 is deleted, uploaded and not packed.
        /// </summary>
        public const long COMMIDITY_DATA_STATUS_DELETE_DELETED = 1L;
        public const long COMMIDITY_DATA_STATUS_DELETE_EXIST = 0L;
        /// <summary>
        /// Each flag below owns one bit: packed 16, registered 32, uploaded 64; a zero under the
        /// mask means unset.
        /// </summary>
        public const long COMMIDITY_DATA_STATUS_MASK_PACK = 16L;
        public const long COMMIDITY_DATA_STATUS_PACK_PACKED = 16L;
        public const long COMMIDITY_DATA_STATUS_PACK_UNPACKED = 0L;
        public const long COMMIDITY_DATA_STATUS_MASK_REGIST = 32L;
        public const long COMMIDITY_DATA_STATUS_REGIST_REGISTED = 32L;
        public const long COMMIDITY_DATA_STATUS_REGIST_UNREGISTED = 0L;
        public const long COMMIDITY_DATA_STATUS_MASK_UPLOAD = 64L;
        public const long COMMIDITY_DATA_STATUS_UPLOAD_UPLOADED = 64L;
        public const long COMMIDITY_DATA_STATUS_UPLOAD_UNUPLOADED = 0L;

        /// <summary>
        /// 在书架保留，到了回收站的商品标记
        /// </summary>
        public const long COMMIDITY_DATA_STATUS_MASK_SAVETOSHELF = 0xF00L;

        /// <summary>
        /// Shelf state uses bits 8 to 11 (mask 0xF00). Zero means kept on the shelf; 256 sets bit
        /// 8, meaning not kept.
        /// </summary>
        public const long COMMIDITY_DATA_STATUS_SAVETOSHELF_SAVED = 0L;

        public const long COMMIDITY_DATA_STATUS_SAVETOSHELF_UNSAVED = 256L;

        /// <summary>
        /// 商品类型(书章架)  --1.本地书架 2.机构书架
        /// </summary>
        public const long COMMIDITY_SHELF_TYPE_ON = 1;

        /// <summary>
        /// 1 is on the shelf and 0 is off.
        /// </summary>
        public const long COMMIDITY_SHELF_TYPE_OFF = 0;

        /// <summary>
        /// Negative values are special markers, not real ids: -10 is not downloaded, -11 is
        /// downloading.
        /// </summary>
        public const long COMMIDITY_NODOWNLOAD = -10;
        public const long COMMIDITY_NODOWNLOADING = -11;

        //资源conntentrows.resourceformat
        public const string RES_FORMAT_RESOURCE = "resource";
        public const string RES_FORMAT_PAINT = "paint";
        public const string RES_FORMAT_NOTE = "note";

        /// <summary>
        /// A fixed tag string, not fetched.
        /// </summary>
        public const string SYSTEM_TAG = "http://valtetro.com/";

        /// <summary>
        /// 当前数据格式是1.2还是1.3，根据目前情况，应该配置到升级文件的config文件中去
        /// 快速升级的时候建议不要随着client的1.4修改而进行修改
        /// </summary>
        public const string CURRENT_DATA_FORMAT_VERSION = "3.0.0.0";



        /// <summary>
        /// 模块控制
        /// </summary>
        public const string MODULECONTROL = "moduleControl";
        /// <summary>
        /// 平台webclient
        /// </summary>
        public const string PlatformWebClient = "PlatformWebClient";

        /// <summary>
        /// Texts with {0} take a day count or a detail through string.Format, and the HTML span
        /// must be kept intact. Example: Format(TRIALUSERNOTYETEXPIREMESSAGE, 5) shows 5 in red.
        /// </summary>
        public const string LOCALLOGINERRORMESSAGE = "请联网后重启客户端！";
        public const string LOCALLOGINEXPIREMESSAGE = "试用账号到期,无法登录客户端！";
        public const string LOGNOTYEATACTIVEMESSAGE = "账号尚未激活{0}";
        public const string TRIALUSERNOTYETEXPIREMESSAGE = "您的账号还有<span class=\"red\">{0}</span>天到期，账号到期以后，客户端将无法登录，为了不影响您的正常使用请及时续费.";
        public const string TRIALUSEREXPIREMESSAGE = "账号到期客户端无法登录.";
        public const string OFFICIALNOTYETEXPIREMESSAGETEC = "您的账号还有<span class=\"red\">{0}</span>天到期,账号到期以后客户端可继续登录,但是部分服务将无法使用.为了不影响您的正常使用请及时续费.";
        public const string ACOUNTEXPIREMESSAGETEC = "您的账号今天到期,为了不影响您的正常使用请及时续费.";
        /// <summary>
        /// An empty string means no message is shown in this case.
        /// </summary>
        public const string OFFICIALEXPIREMESSAGETEC = "";
        public const string OFFICIALNOTYETEXPIREMESSAGESTU = "您的账号还有<span class=\"red\">{0}</span>天到期,账号到期以后客户端将无法登录,为了不影响您的正常使用请及时续费.";
        public const string OFFICIALNOTYETEXPIREMESSAGEORG = "您的账号还有<span class=\"red\">{0}</span>天到期,账号到期以后,客户端将无法登录,为了不影响您的正常使用请及时续费.";

        /// <summary>
        /// ftp
        /// </summary>
        public const string FtpdeviceType = "0";
        /// <summary>
        /// The device type codes are strings; code 2 is not defined here.
        /// </summary>
        public const string HttpdeviceType = "1";
        public const string AliyundeviceType = "3";

        /// <summary>
        /// {0} is the base directory, which must end in a separator because the db folder is
        /// appended directly. FailIfMissing=false creates the file if it is absent.
        /// </summary>
        public const string ADOEntitiesConnectionString = @"Data Source={0}db\UClass3.0Client.db3;Pooling=true;FailIfMissing=false;Version=3";

        /// <summary>
        /// 0 is preview mode and 1 is edit mode.
        /// </summary>
        public const int JHZT_MODE_PREVIEW = 0;
        //集合包编辑预览与编辑模式
        public const int JHZT_MODE_EDIT = 1;//编辑模式
    }
}
