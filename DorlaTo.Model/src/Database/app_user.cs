/*
 * User record used both for table storage and for JSON transfer. Members marked NotMapped stay out
 * of the table mapping. Of those, the login flag, the expiry status and the error text are also
 * JsonIgnore, so they exist only in the running client, while the contract type and the three
 * dates still travel as DataMember values. The Image property turns the stored logo bytes into a
 * drawable image and falls back to a built-in default picture when there is no logo.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using DorlaTo.Common;
using DorlaTo.Common.Res;

namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 用户表（Model层）
    /// </summary>
    [Serializable]
    public class app_user : IEntity
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public app_user()
        {
            // The permission value starts at 1 instead of the long default 0. Any later property
            // set, including the one made during deserialization after the constructor runs,
            // replaces it.
            this.common_res_permit = 0x1L;
        }

        /// <summary>
        /// 是否已登录，json传输中忽略
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public bool IsLogined = false;

        /// <summary>
        /// 合同类型 1:账号到期时间有效期 216:授权设备数有效期 215:授权时间及设备数均有效期
        /// </summary>
        [DataMember]
        [NotMapped]
        public int account_type = 0;

        /// <summary>
        /// 截止时间
        /// </summary>
        [DataMember]
        [NotMapped]
        public DateTime deadline_end_date = new DateTime();

        /// <summary>
        /// 当前时间
        /// </summary>
        [DataMember]
        [NotMapped]
        public DateTime currentdate = new DateTime();

        /// <summary>
        /// 起始时间
        /// </summary>
        [DataMember]
        [NotMapped]
        public DateTime deadline_start_date = new DateTime();

        /// <summary>
        /// 过期验证状态(0验证未过期 1正在联网验证失效时间状态 2显示验证失效信息 3关闭程序 4 关闭后用户账户初始化)
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public int DeadStatus = 0;

        /// <summary>
        /// 验证用户时的错误信息
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public string ErrorInfo;

        /// <summary>
        /// 根据用户头像二进制数据转为广大标准图形对象
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public Image Image
        {
            // Nothing is cached, so every read of Image decodes the logo again and returns a new
            // Image object.
            get
            {
                // With no logo stored, the default login picture from the resource class is
                // returned and no stream is created.
                if (logo == null) return ImageResource.core_login_people_0;

                // The stream is never disposed. Image.FromStream needs its source stream to stay
                // open for as long as the image is used, so closing the stream here would break
                // later drawing.
                var mi = new MemoryStream(logo);
                // A MemoryStream built over a byte array already starts at position 0, so this
                // Seek only makes the start position explicit.
                mi.Seek(0, SeekOrigin.Begin);
                // If logo holds bytes that are not an image, including an empty array, FromStream
                // throws ArgumentException. Only a null logo reaches the default picture.
                return Image.FromStream(mi);
            }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 用户昵称
        /// </summary>
        public string nick { get; set; }

        /// <summary>
        /// 用户性别 1:男 0:女 2:未定义
        /// </summary>
        public long sex { get; set; }

        /// <summary>
        /// 用户生日
        /// </summary>
        public string birthday { get; set; }

        /// <summary>
        /// 用户生日1:完全公开 2:根据年龄段公开 3:根据所在班级可见 4:只有好友可见 5:完全保密
        /// </summary>
        public Int64? birthday_view { get; set; }

        /// <summary>
        /// 学段名称
        /// </summary>
        public string phase { get; set; }

        /// <summary>
        /// 学段ID
        /// </summary>
        public string phase_id { get; set; }

        /// <summary>
        /// 年级名称
        /// </summary>
        public string grade_level { get; set; }

        /// <summary>
        /// 年级ID
        /// </summary>
        public string grade_level_id { get; set; }

        /// <summary>
        /// 省市区划ID
        /// </summary>
        public string area_ids { get; set; }

        /// <summary>
        /// 省市区划名称
        /// </summary>
        public string area_names { get; set; }

        /// <summary>
        /// 腾讯QQ
        /// </summary>
        public string oicq { get; set; }

        /// <summary>
        /// 微软MSN
        /// </summary>
        public string msn { get; set; }

        /// <summary>
        /// Email地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// 邮政编码
        /// </summary>
        public string zipcode { get; set; }

        /// <summary>
        /// 用户状态1:非管理员 701:(校园)老师 110:(班级)学生 1110:(班级)组长 801:(校园)管理员 101:(特殊管理员)
        /// </summary>
        public long account_status { get; set; }

        /// <summary>
        /// 登录名
        /// </summary>
        public string account { get; set; }

        /// <summary>
        /// 登录口令
        /// </summary>
        public string password { get; set; }

        /// <summary>
        /// 移动电话
        /// </summary>
        public string cellphone { get; set; }

        /// <summary>
        /// 手机是否公开(1:完全公开  3:根据所在班级可见  5:完全保密)
        /// </summary>
        public long cellphone_view { get; set; }

        /// <summary>
        /// 手机是否校验(1:未验证 100:已验证)
        /// </summary>
        public long cellphone_valid { get; set; }

        /// <summary>
        /// 真实姓名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 邮件地址
        /// </summary>
        public string mail { get; set; }

        /// <summary>
        /// 邮件地址是否校验(1:未验证 100:已验证)
        /// </summary>
        public long mail_valid { get; set; }

        /// <summary>
        /// 邮件是否公开(1:完全公开  3:根据所在班级可见  5:完全保密)
        /// </summary>
        public long mail_view { get; set; }

        /// <summary>
        /// 前次登录时间
        /// </summary>
        public Int64? first_login { get; set; }

        /// <summary>
        /// 类型 0:不是系统用户 1:电子存子用户
        /// </summary>
        public long user_type { get; set; }

        /// <summary>
        /// 最后登录时间
        /// </summary>
        public string last_login_date { get; set; }

        /// <summary>
        /// 登录总次数
        /// </summary>
        public long login_times { get; set; }

        /// <summary>
        /// 余额
        /// </summary>
        public double banlance { get; set; }

        /// <summary>
        /// 机构id
        /// </summary>
        public string org_id { get; set; }

        /// <summary>
        /// 机构名称
        /// </summary>
        public string org_name { get; set; }

        /// <summary>
        /// 机构账户
        /// </summary>
        public string org_account { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public string created_date { get; set; }

        /// <summary>
        /// 用户头像的二进制数据
        /// </summary>
        public byte[] logo { get; set; }

        /// <summary>
        /// 是否自动登录(1:自动登录 0:不是自动登录)
        /// </summary>
        public long auto_login { get; set; }

        /// <summary>
        /// 是否记住密码(1:记住密码 0:不记住密码)
        /// </summary>
        public long remember_password { get; set; }

        /// <summary>
        /// v_com_lck_url字段值
        /// </summary>
        public long common_res_permit { get; set; }

        /// <summary>
        /// 授权设备数
        /// </summary>
        public long device_num { get; set; }
    }

  
}
