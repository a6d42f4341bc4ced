/*
 * Student configuration for the common4x branch. It derives directly from ProductRes rather than
 * from the student common set, so it repeats the non-maximised blackboard, the Student executable
 * names and the keys itself. A change to ProductRes_s_common therefore does not reach it. Its own
 * additions are the v4 page paths for homework, class, wrong questions and scores, and the
 * learning-bag button switched on.
 */
namespace DorlaTo.Define
{
    public class ProductRes_s_common4x : ProductRes
    {
        #region 进入授课环境设置
        /// <summary>
        /// 主界面授课界面显示方式
        /// </summary>
        public override bool isMax_BlackBord
        {
            get { return false; }
        }
        #endregion
        /// <summary>
        /// 黑板exe的名称
        /// </summary>
        public override string BlackBordEXEName
        {
            get
            {
                return "Student.DorlaTo.BlackBord.exe";
            }
        }
        /// <summary>
        /// 打开授课界面的EXE名称
        /// </summary>
        public override string MainEXEName
        {
            get
            {
                return "Student.DorlaTo.Start";
            }
        }
        #region 键值
        /// <summary>
        /// 配置appkey
        /// </summary>
        public override string appKey
        {
            get
            {
                return "YOUR_APP_KEY";
            }
        }
        /// <summary>
        /// 配置平台key
        /// </summary>
        public override string platformKey
        {
            get
            {
                return "YOUR_PLATFORM_KEY";
            }
        }
        /// <summary>
        /// 配置应用的类型
        /// </summary>
        public override string ProductType
        {
            get
            {
                return "STUDENT";
            }
        }
        /// <summary>
        /// 配置应用的分支
        /// </summary>
        public override string BranchType
        {
            get
            {
                // Matches the "_common4x" suffix that ProductPrj registers in its student set.
                return "common4x";
            }
        }
        /// <summary>
        /// 作业页面地址
        /// </summary>
        public override string HomeworkUrl
        {
            get
            {
                // Homework moves to a new path. The error and score pages keep the base paths with
                // type=v4 appended.
                return "sp/packageList4Student.do"; 
            }
        }
        
        /// <summary>
        /// 班级页面地址
        /// </summary>
        public override string ClassUrl
        {
            get
            {
                // Gives the class page a path where the base has an empty string.
                return "sp/getClassInfo.do?index=1";
            }
        }

        /// <summary>
        /// 错题集
        /// </summary>
        public override string ErrorNoteUrl
        {
            get
            {
                return "hwSt/error-sheet.html?type=v4";
            }
        }

        /// <summary>
        /// 成绩页面
        /// </summary>
        public override string ScoreUrl
        {
            get
            {
                return "homework/homeworkSta.do?type=v4"; 
            }
        }

        #endregion

        /// <summary>
        /// Turns on the learning-bag button, which ProductRes hides by default.
        /// </summary>
        public override bool btnNavXuexidai_indexVisible
        {
            get
            {
                return true;
            }
        }
    }
}
