/*
 * Builds the fixed set of control type descriptors once, in the static constructor, which runs
 * before any field is first read. Each descriptor pairs a display name, a TypeID string, an
 * optional host control name, the file extensions it accepts, and a default extension that is one
 * of those extensions. The fields are public and not readonly, so code elsewhere can replace a
 * descriptor after startup. Some extensions are shared: Movie and Simulation both take swf, Posti
 * and Text both take rtf, and both picture types take the image formats, so an extension alone
 * does not settle the type.
 */
namespace DorlaTo.Model.TeachModel
{
    public class TeachControlMetas
    {
        /// <summary>
        /// 加载控件
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Loading;
        /// <summary>
        /// 试题
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Examquestion;
        /// <summary>
        /// 动画
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Movie;
        /// <summary>
        /// 仿真实验
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Simulation;
        /// <summary>
        /// Office
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Office;
        /// <summary>
        /// Pdf
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Pdf;
        /// <summary>
        /// 图像
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Picture;
        /// <summary>
        /// 图像
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_LearningPicture;
        /// <summary>
        /// 批注
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Posti;
        /// <summary>
        /// 形状
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Shape;
        /// <summary>
        /// 音频
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Sound;
        /// <summary>
        /// 学科工具
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_SubjectTool;
        /// <summary>
        /// 符号
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Symbol;
        /// <summary>
        /// 表格
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Table;
        /// <summary>
        /// 文本
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Text;
        /// <summary>
        /// 视频
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Video;
        /// <summary>
        /// 几何作图
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Jhzt;
        /// <summary>
        /// 笔顺
        /// </summary>
        public static TeachControlMeta TEACHCONTROL_TYPE_Strock;

        static TeachControlMetas()
        {
            // The loading descriptor uses the lowercase TypeID "loading", names no host control,
            // and lists a single empty-string extension that is also its default.
            TEACHCONTROL_TYPE_Loading = new TeachControlMeta
            {
                DisplayName = "加载控件",
                TypeID = "loading",
                ControlName = "",
                ExtNames = new string[] { "" },
                DefExtName = "",
            };

            // Exam questions accept only the exm extension, which is also the default.
            TEACHCONTROL_TYPE_Examquestion = new TeachControlMeta
            {
                DisplayName = "试题",
                TypeID = "Examquestion",
                ControlName = "",
                ExtNames = new string[] { "exm" },
                DefExtName = "exm",
            };

            // Movie and Simulation both list swf, so an swf file alone does not tell them apart;
            // their TypeIDs and display names differ.
            TEACHCONTROL_TYPE_Movie = new TeachControlMeta
            {
                DisplayName = "动画",
                TypeID = "Movie",
                ControlName = "",
                ExtNames = new string[] { "swf" },
                DefExtName = "swf",
            };

            // The TypeID "simulation" is lowercase, unlike "Movie", so a case-sensitive comparison
            // must use it exactly as written.
            TEACHCONTROL_TYPE_Simulation = new TeachControlMeta
            {
                DisplayName = "仿真实验",
                TypeID = "simulation",
                ControlName = "",
                ExtNames = new string[] { "swf" },
                DefExtName = "swf",
            };

            // Office covers Word, Excel and PowerPoint formats in older and newer forms, including
            // the slide-show pps and ppsx; the default extension is doc.
            TEACHCONTROL_TYPE_Office = new TeachControlMeta
            {
                DisplayName = "Office",
                TypeID = "Office",
                ControlName = "",
                ExtNames = new string[] { "doc", "docx", "xls", "xlsx", "ppt", "pptx" , "pps" ,"ppsx"},
                DefExtName = "doc",
            };

            TEACHCONTROL_TYPE_Pdf = new TeachControlMeta
            {
                DisplayName = "Pdf",
                TypeID = "Pdf",
                ControlName = "",
                ExtNames = new string[] { "pdf" },
                DefExtName = "pdf",
            };

            // This is one of three descriptors with a ControlName: Picture and LearningPicture use
            // PictureBox, and Text uses TextBox.
            TEACHCONTROL_TYPE_Picture = new TeachControlMeta
            {
                DisplayName = "图像",
                TypeID = "Picture",
                ControlName = "PictureBox",
                ExtNames = new string[] { "jpg", "jpeg", "png", "tif", "tiff", "gif", "bmp" },
                DefExtName = "jpg",
            };
            

            // LearningPicture has the same display name and extensions as Picture plus wmf, and is
            // told apart by its TypeID "LPicture"; a jpg file matches both.
            TEACHCONTROL_TYPE_LearningPicture = new TeachControlMeta
            {
                DisplayName = "图像",
                TypeID = "LPicture",
                ControlName = "PictureBox",
                ExtNames = new string[] { "jpg", "jpeg", "png", "tif", "tiff", "gif", "bmp","wmf" },
                DefExtName = "jpg",
            };

            // Posti lists only rtf, which Text also accepts, so an rtf file fits either type.
            TEACHCONTROL_TYPE_Posti = new TeachControlMeta
            {
                DisplayName = "批注",
                TypeID = "Posti",
                ControlName = "",
                ExtNames = new string[] { "rtf" },
                DefExtName = "rtf",
            };

            // Shape, Symbol and Table each take one extension of their own, which is also their
            // default.
            TEACHCONTROL_TYPE_Shape = new TeachControlMeta
            {
                DisplayName = "形状",
                TypeID = "Shape",
                ControlName = "",
                ExtNames = new string[] { "shape" },
                DefExtName = "shape",
            };

            // Sound accepts six audio extensions, with wav as the default.
            TEACHCONTROL_TYPE_Sound = new TeachControlMeta
            {
                DisplayName = "音频",
                TypeID = "Sound",
                ControlName = "",
                ExtNames = new string[] { "wav", "mp3", "wma", "m4a", "voc", "flac" },
                DefExtName = "wav",
            };

            TEACHCONTROL_TYPE_SubjectTool = new TeachControlMeta
            {
                DisplayName = "学科工具",
                TypeID = "SubjectTool",
                ControlName = "",
                ExtNames = new string[] { "dsc" },
                DefExtName = "dsc",
            };

            TEACHCONTROL_TYPE_Symbol = new TeachControlMeta
            {
                DisplayName = "符号",
                TypeID = "Symbol",
                ControlName = "",
                ExtNames = new string[] { "symb" },
                DefExtName = "symb",
            };

            TEACHCONTROL_TYPE_Table = new TeachControlMeta
            {
                DisplayName = "表格",
                TypeID = "Table",
                ControlName = "",
                ExtNames = new string[] { "tab" },
                DefExtName = "tab",
            };

            // Text accepts rtf and txt, defaults to rtf, and is hosted by TextBox.
            TEACHCONTROL_TYPE_Text = new TeachControlMeta
            {
                DisplayName = "文本",
                TypeID = "Text",
                ControlName = "TextBox",
                ExtNames = new string[] { "rtf", "txt" },
                DefExtName = "rtf",
            };

            // Video has the longest list, thirteen extensions, with avi as the default; as in
            // every descriptor, extensions are lowercase with no leading dot.
            TEACHCONTROL_TYPE_Video = new TeachControlMeta
            {
                DisplayName = "视频",
                TypeID = "Video",
                ControlName = "",
                ExtNames = new string[] { "avi", "mpg", "mpeg", "mkv", "wmv", "mp4", "f4v", "asf", "webm", "mov", "flv","rm","rmvb" },
                DefExtName = "avi",
            };

            // The TypeID Jhzt matches the field suffix, and its only extension is l3d.
            TEACHCONTROL_TYPE_Jhzt = new TeachControlMeta
            {
                DisplayName = "几何作图",
                TypeID = "Jhzt",
                ControlName = "",
                ExtNames = new string[] { "l3d" },
                DefExtName = "l3d",
            };

            // The TypeID and the single extension are the same word, differing only in case:
            // "Strock" and "strock".
            TEACHCONTROL_TYPE_Strock = new TeachControlMeta
            {
                DisplayName = "笔顺",
                TypeID = "Strock",
                ControlName = "",
                ExtNames = new string[] { "strock" },
                DefExtName = "strock",
            };
        }
    }
}
