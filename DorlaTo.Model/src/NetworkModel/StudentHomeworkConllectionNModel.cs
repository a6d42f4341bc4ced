/*
 * Deserialization shapes for a student's homework list. The outer object holds result, which holds
 * dataList, and each StudentHomeworkNModel combines a homework distribution row, the device
 * details needed to fetch its package over FTP or HTTP, and the grading figures. Every value,
 * including counts, ports, rates and status codes, is a string, so callers must parse numbers
 * themselves, and a field missing from the payload stays null.
 */
using System.Collections.Generic;

namespace DorlaTo.Model.NetworkModel
{
    /// <summary>
    /// An outer wrapper only. Unlike the other response shapes, it has no result code field.
    /// </summary>
    public class StudentHomeworkConllectionNModel
    {
        /// <summary>
        /// Null when the payload has no result member, so code that goes on to dataList must check
        /// this level first.
        /// </summary>
        public ResultNModel result;
    }

    /// <summary>
    /// dataList stays null, not empty, when the response has no list.
    /// </summary>
    public class ResultNModel
    {
        /// <summary>
        /// tb_homework_distribution_info
        /// </summary>
        public List<StudentHomeworkNModel> dataList;
    }

    /// <summary>
    /// The fields fall into two groups: the distribution row that names the homework, teacher,
    /// student, class and state flags, and the block of device and grading details. There are two
    /// separate device identifiers, deviceId in the first group and device_id in the second, and
    /// nothing here links them. filePath holds a local file path rather than a server location.
    /// </summary>
    public class StudentHomeworkNModel
    {
        #region tb_homework_distribution_info

        /// <summary>
        /// 作业分发ID
        /// </summary>
        public string distribute_id;

        /// <summary>
        /// 作业ID
        /// </summary>
        public string homework_id;

        /// <summary>
        /// 教师ID
        /// </summary>
        public string teacher_id;

        /// <summary>
        /// 教师名称
        /// </summary>
        public string teacher;

        /// <summary>
        /// 作业标题
        /// </summary>
        public string title;

        /// <summary>
        /// 科目名称
        /// </summary>
        public string subject;

        /// <summary>
        /// 科目ID
        /// </summary>
        public string subject_id;

        /// <summary>
        /// 最后提交时间
        /// </summary>
        public string dead_line;

        /// <summary>
        /// 学生ID
        /// </summary>
        public string student_id;

        /// <summary>
        /// 学生
        /// </summary>
        public string student;

        /// <summary>
        /// 班级ID
        /// </summary>
        public string class_id;

        /// <summary>
        /// 班级名称
        /// </summary>
        public string class_name;

        /// <summary>
        /// 完成状态(0:未完成 1:进行中 2:已完成)
        /// </summary>
        public string complete_status;

        /// <summary>
        /// 作业发布时间
        /// </summary>
        public string publish_time;

        /// <summary>
        /// 下载状态(0:未下载 1:已下载)
        /// </summary>
        public string download_status;

        /// <summary>
        /// 阅读状态(0:未阅读 1:已阅读)
        /// </summary>
        public string read_status;

        /// <summary>
        /// 资源包ID
        /// </summary>
        public string attId;

        /// <summary>
        /// 设备ID
        /// </summary>
        public string deviceId;

        /// <summary>
        /// FTP或者http下载到本地的文件路径
        /// </summary>
        public string filePath;

        #endregion

        #region 设备与批改信息

        /// <summary>
        /// 设备资源目录ID
        /// </summary>
        public string device_id;

        /// <summary>
        /// 设备目录名称
        /// </summary>
        public string device_name;

        /// <summary>
        /// 服务器ID(0:本地服务器)
        /// </summary>
        public string server_id;

        /// <summary>
        /// 设备资源目录类型(0:本地资源服务器 1:中央资源服务器 2:家庭资源服务器 3:校园服务器)
        /// </summary>
        public string device_type;

        /// <summary>
        /// FTP服务器IP地址
        /// </summary>
        public string ftp_host;

        /// <summary>
        /// FTP服务器端口
        /// </summary>
        public string ftp_port;

        /// <summary>
        /// FTP用户名
        /// </summary>
        public string ftp_user;

        /// <summary>
        /// FTP服务器资源路径
        /// </summary>
        public string ftp_relativeurl;

        /// <summary>
        /// FTP密码
        /// </summary>
        public string ftp_pwd;

        /// <summary>
        /// HTTP下载路径
        /// </summary>
        public string http_url;

        /// <summary>
        /// 网络类型(0:局域网 1:广域网)
        /// </summary>
        public string network_type;

        /// <summary>
        /// 网络类型名称
        /// </summary>
        public string network_type_name;

        /// <summary>
        /// 设备资源类型(0:资源设备 1:缓存设备 2:分享设备)
        /// </summary>
        public string device_content;

        /// <summary>
        /// 设备资源类型名称
        /// </summary>
        public string device_content_name;

        /// <summary>
        /// 设备访问优先级
        /// </summary>
        public string device_priority;

        /// <summary>
        /// 批改ID
        /// </summary>
        public string complete_id;

        /// <summary>
        /// 客观题正确率
        /// </summary>
        public string correct_rate;

        /// <summary>
        /// 错题个数
        /// </summary>
        public string error_count;

        /// <summary>
        /// 正确个数
        /// </summary>
        public string correct_count;

        /// <summary>
        /// 星级
        /// </summary>
        public string star_level;

        /// <summary>
        /// 客观题错题数_字段（由于性能问题进行冗余字段）
        /// </summary>
        public string objective_error_count;

        /// <summary>
        /// 主观题错题数_字段（由于性能问题进行冗余字段）
        /// </summary>
        public string subjective_error_count;

        /// <summary>
        /// 服务器累计下载次数
        /// </summary>
        public string used_times;

        #endregion
    }
}
