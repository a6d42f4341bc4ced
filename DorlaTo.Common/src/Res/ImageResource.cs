/*
 * Exposes the application's image files as static properties, grouped by their folder under the
 * images directory. Every Bitmap getter passes a relative path to GetImagesPath and hands the
 * result to FromFile; the getter stores nothing, so each read makes both calls again. Each
 * ImageList property builds a new list on every read by calling its group's Bitmap getters in a
 * fixed order, and that order sets each image's index in the list. Warning 1591, missing XML
 * comments on public members, is turned off for this file and turned back on at its end.
 */
#pragma warning disable 1591

namespace DorlaTo.Common.Res
{

    public partial class ImageResource {
        
        /// <summary>
        /// Property names follow the path: folder names and file name joined by underscores,
        /// extension dropped. So core_login_min_down reads core\login\min_down.png, because each
        /// doubled backslash in the literal is one backslash at run time. In the core_login list
        /// this image sits at index 11, after eleven entries that start with core_login_bj at 0.
        /// </summary>
        public static System.Drawing.Bitmap core_login_min_down {
            get {
                return FromFile(GetImagesPath("core\\login\\min_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_login_min_over {
            get {
                return FromFile(GetImagesPath("core\\login\\min_over.png"));
            }
        }
        
        /// <summary>
        /// The down, over and up files make one set of three states for one control. Keeping the
        /// three names alike lets code pick a state by suffix. core_login lists them at indices 11,
        /// 12 and 13.
        /// </summary>
        public static System.Drawing.Bitmap core_login_min_up {
            get {
                return FromFile(GetImagesPath("core\\login\\min_up.png"));
            }
        }
        
        /// <summary>
        /// people_0 and people_1 differ only in their numeric suffix and sit next to each other in
        /// core_login at indices 14 and 15. Renaming either file means renaming its property and
        /// its entry in the list below, or the getter will point at a file that is no longer there.
        /// </summary>
        public static System.Drawing.Bitmap core_login_people_0 {
            get {
                return FromFile(GetImagesPath("core\\login\\people_0.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_login_people_1 {
            get {
                return FromFile(GetImagesPath("core\\login\\people_1.png"));
            }
        }
        
        /// <summary>
        /// The path ends in .gif, not .png, but the result is still typed as Bitmap. Whatever
        /// FromFile makes of the file is what callers get. It sits at index 16 in core_login.
        /// </summary>
        public static System.Drawing.Bitmap core_login_progressBar {
            get {
                return FromFile(GetImagesPath("core\\login\\progressBar.gif"));
            }
        }
        
        /// <summary>
        /// Index 17 in core_login. Its path has no state suffix, so it is a single image and not
        /// part of a down, over and up set.
        /// </summary>
        public static System.Drawing.Bitmap core_login_right {
            get {
                return FromFile(GetImagesPath("core\\login\\right.png"));
            }
        }
        
        /// <summary>
        /// The submit button has four states: disable, down, over and up. They appear in core_login
        /// in that alphabetical order at indices 18 to 21. A caller that picks a state by index
        /// must follow that order and not the order in which a control changes state.
        /// </summary>
        public static System.Drawing.Bitmap core_login_submit_disable {
            get {
                return FromFile(GetImagesPath("core\\login\\submit_disable.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_login_submit_down {
            get {
                return FromFile(GetImagesPath("core\\login\\submit_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_login_submit_over {
            get {
                return FromFile(GetImagesPath("core\\login\\submit_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_login_submit_up {
            get {
                return FromFile(GetImagesPath("core\\login\\submit_up.png"));
            }
        }
        
        /// <summary>
        /// Index 22 in core_login. Like the other single icons, it is loaded again on each read, so
        /// code that shows it often may want to keep the Bitmap it gets instead of reading the
        /// property each time.
        /// </summary>
        public static System.Drawing.Bitmap core_login_warn {
            get {
                return FromFile(GetImagesPath("core\\login\\warn.png"));
            }
        }
        
        /// <summary>
        /// This is the last entry of core_login, at index 23, which gives the list 24 images in
        /// all. Adding a property after it and to the array below gives the new image index 24 and
        /// leaves the earlier indices unchanged.
        /// </summary>
        public static System.Drawing.Bitmap core_login_wrong {
            get {
                return FromFile(GetImagesPath("core\\login\\wrong.png"));
            }
        }
        

        /// <summary>
        /// Each read creates a new ImageList and calls all 24 listed getters again, so two reads
        /// never return the same list object. Callers that index into it depend on the array order
        /// below. For example, core_login.Images[11] is the image from core_login_min_down.
        /// </summary>
        public static System.Windows.Forms.ImageList core_login
        {
            get
            {
                // ImageSize and ColorDepth are left at their ImageList defaults, and ImageSize
                // defaults to 16 by 16 pixels. Images of any other size are stored in the list
                // scaled to that size, which the Bitmap properties themselves do not do.
                System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
                // AddRange appends in array order, so the position in this array is the index in
                // the list. ImageList's collection rejects a null image with
                // ArgumentNullException, so a null from any one getter stops the whole list from
                // being built.
                list.Images.AddRange(new System.Drawing.Image[]{
core_login_bj,
core_login_close_down,
core_login_close_over,
core_login_close_up,
core_login_cmb_close_down,
core_login_cmb_close_up,
core_login_cmb_drop_down,
core_login_cmb_drop_over,
core_login_cmb_drop_up,
core_login_loading,
core_login_loading1,
core_login_min_down,
core_login_min_over,
core_login_min_up,
core_login_people_0,
core_login_people_1,
core_login_progressBar,
core_login_right,
core_login_submit_disable,
core_login_submit_down,
core_login_submit_over,
core_login_submit_up,
core_login_warn,
core_login_wrong});
                // The new ImageList is returned to the caller, who owns it. ImageList is
                // IDisposable, and nothing here disposes it or keeps a reference to it, so the
                // caller must dispose it.
                return list;
            }
        }
        
        /// <summary>
        /// This group lives one folder deeper, so the name has three parts before the file name:
        /// core_main_context_account reads core\main\context\account.png. It is index 0 in
        /// core_main_context.
        /// </summary>
        public static System.Drawing.Bitmap core_main_context_account {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\account.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_classspace {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\classspace.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_download {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\download.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_exit {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\exit.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_home {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\home.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_homework {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\homework.png"));
            }
        }
        
        /// <summary>
        /// Index 6 in core_main_context. Its file is in the same context folder as the icon images,
        /// so the list treats it like any other entry even though its name suggests a separator.
        /// </summary>
        public static System.Drawing.Bitmap core_main_context_line {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\line.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_message {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\message.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_prepare_lessons {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\prepare_lessons.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_schoolteaching {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\schoolteaching.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_teachingresource {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\teachingresource.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_testpaper {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\testpaper.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_context_tools {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\tools.png"));
            }
        }
        
        /// <summary>
        /// This is the last of the 14 context images, at index 13 in core_main_context, with
        /// account at index 0.
        /// </summary>
        public static System.Drawing.Bitmap core_main_context_ucbookmall {
            get {
                return FromFile(GetImagesPath("core\\main\\context\\ucbookmall.png"));
            }
        }
        

        /// <summary>
        /// Builds a new list of the 14 context images on every read, in the alphabetical order of
        /// the array below. Like the other lists, it keeps the default 16 by 16 image size, and the
        /// caller must dispose it.
        /// </summary>
        public static System.Windows.Forms.ImageList core_main_context
        {
            get
            {
                System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
                list.Images.AddRange(new System.Drawing.Image[]{
core_main_context_account,
core_main_context_classspace,
core_main_context_download,
core_main_context_exit,
core_main_context_home,
core_main_context_homework,
core_main_context_line,
core_main_context_message,
core_main_context_prepare_lessons,
core_main_context_schoolteaching,
core_main_context_teachingresource,
core_main_context_testpaper,
core_main_context_tools,
core_main_context_ucbookmall});
                return list;
            }
        }
        
        /// <summary>
        /// core\main holds the larger group. core_main_class_down reads core\main\class_down.png
        /// and is index 0 of core_main, with class_over at 1 and class_up at 2.
        /// </summary>
        public static System.Drawing.Bitmap core_main_class_down {
            get {
                return FromFile(GetImagesPath("core\\main\\class_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_class_over {
            get {
                return FromFile(GetImagesPath("core\\main\\class_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_class_up {
            get {
                return FromFile(GetImagesPath("core\\main\\class_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_close_down {
            get {
                return FromFile(GetImagesPath("core\\main\\close_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_close_over {
            get {
                return FromFile(GetImagesPath("core\\main\\close_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_close_up {
            get {
                return FromFile(GetImagesPath("core\\main\\close_up.png"));
            }
        }
        
        /// <summary>
        /// A single background image at index 6 in core_main. Because ImageList stores images at
        /// its ImageSize, a large background taken through core_main comes back scaled. Reading
        /// this property directly gives the image at its own size.
        /// </summary>
        public static System.Drawing.Bitmap core_main_cloud_bg {
            get {
                return FromFile(GetImagesPath("core\\main\\cloud_bg.png"));
            }
        }
        
        /// <summary>
        /// The name keeps the spelling of the file on disk, corlor_down.png. Changing only the
        /// property name or only the literal breaks the link between them. These three are indices
        /// 7 to 9 in core_main.
        /// </summary>
        public static System.Drawing.Bitmap core_main_corlor_down {
            get {
                return FromFile(GetImagesPath("core\\main\\corlor_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_corlor_over {
            get {
                return FromFile(GetImagesPath("core\\main\\corlor_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_corlor_up {
            get {
                return FromFile(GetImagesPath("core\\main\\corlor_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_download {
            get {
                return FromFile(GetImagesPath("core\\main\\download.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_homework_down {
            get {
                return FromFile(GetImagesPath("core\\main\\homework_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_homework_over {
            get {
                return FromFile(GetImagesPath("core\\main\\homework_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_homework_up {
            get {
                return FromFile(GetImagesPath("core\\main\\homework_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_learn_down {
            get {
                return FromFile(GetImagesPath("core\\main\\learn_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_learn_over {
            get {
                return FromFile(GetImagesPath("core\\main\\learn_over.png"));
            }
        }
        
        /// <summary>
        /// The core_main list below does not include the three learningBag images, so they are
        /// reached through their own properties and do not shift any index in that list.
        /// </summary>
        public static System.Drawing.Bitmap core_main_learningBag_up {
            get {
                return FromFile(GetImagesPath("core\\main\\learningBag_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_learningBag_down {
            get {
                return FromFile(GetImagesPath("core\\main\\learningBag_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_learningBag_over {
            get {
                return FromFile(GetImagesPath("core\\main\\learningBag_over.png"));
            }
        }

        
        /// <summary>
        /// This getter comes after learningBag in the file, but in core_main it sits at index 16,
        /// right after learn_over at 15. The array order, not the order of declarations, decides
        /// the indices.
        /// </summary>
        public static System.Drawing.Bitmap core_main_learn_up {
            get {
                return FromFile(GetImagesPath("core\\main\\learn_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_lesson_down {
            get {
                return FromFile(GetImagesPath("core\\main\\lesson_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_lesson_over {
            get {
                return FromFile(GetImagesPath("core\\main\\lesson_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_lesson_up {
            get {
                return FromFile(GetImagesPath("core\\main\\lesson_up.png"));
            }
        }
        
        /// <summary>
        /// The path points at a .gif file, like core_login_progressBar. It is index 20 in
        /// core_main, between lesson_up at 19 and lod_down at 21.
        /// </summary>
        public static System.Drawing.Bitmap core_main_loading {
            get {
                return FromFile(GetImagesPath("core\\main\\loading.gif"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_lod_down {
            get {
                return FromFile(GetImagesPath("core\\main\\lod_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_lod_over {
            get {
                return FromFile(GetImagesPath("core\\main\\lod_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_lod_up {
            get {
                return FromFile(GetImagesPath("core\\main\\lod_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_logo {
            get {
                return FromFile(GetImagesPath("core\\main\\logo.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_mail {
            get {
                return FromFile(GetImagesPath("core\\main\\mail.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_max_down {
            get {
                return FromFile(GetImagesPath("core\\main\\max_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_max_over {
            get {
                return FromFile(GetImagesPath("core\\main\\max_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_max_up {
            get {
                return FromFile(GetImagesPath("core\\main\\max_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_min_down {
            get {
                return FromFile(GetImagesPath("core\\main\\min_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_min_over {
            get {
                return FromFile(GetImagesPath("core\\main\\min_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_min_up {
            get {
                return FromFile(GetImagesPath("core\\main\\min_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_more_down {
            get {
                return FromFile(GetImagesPath("core\\main\\more_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_more_over {
            get {
                return FromFile(GetImagesPath("core\\main\\more_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_more_up {
            get {
                return FromFile(GetImagesPath("core\\main\\more_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_net {
            get {
                return FromFile(GetImagesPath("core\\main\\net.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_networking {
            get {
                return FromFile(GetImagesPath("core\\main\\networking.png"));
            }
        }
        
        /// <summary>
        /// networking and networking_wrong are two separate images, at indices 36 and 37 in
        /// core_main, not states of one set. Code that switches between them reads two different
        /// properties.
        /// </summary>
        public static System.Drawing.Bitmap core_main_networking_wrong {
            get {
                return FromFile(GetImagesPath("core\\main\\networking_wrong.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_normal_down {
            get {
                return FromFile(GetImagesPath("core\\main\\normal_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_normal_over {
            get {
                return FromFile(GetImagesPath("core\\main\\normal_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_normal_up {
            get {
                return FromFile(GetImagesPath("core\\main\\normal_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_score_down {
            get {
                return FromFile(GetImagesPath("core\\main\\score_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_score_over {
            get {
                return FromFile(GetImagesPath("core\\main\\score_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_score_up {
            get {
                return FromFile(GetImagesPath("core\\main\\score_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_shop_down {
            get {
                return FromFile(GetImagesPath("core\\main\\shop_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_shop_over {
            get {
                return FromFile(GetImagesPath("core\\main\\shop_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_shop_up {
            get {
                return FromFile(GetImagesPath("core\\main\\shop_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_user {
            get {
                return FromFile(GetImagesPath("core\\main\\user.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_wrong_down {
            get {
                return FromFile(GetImagesPath("core\\main\\wrong_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_wrong_over {
            get {
                return FromFile(GetImagesPath("core\\main\\wrong_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_main_wrong_up {
            get {
                return FromFile(GetImagesPath("core\\main\\wrong_up.png"));
            }
        }
        

        /// <summary>
        /// Builds a new list of 51 images on every read, indices 0 to 50, from class_down to
        /// wrong_up. Because each read calls every listed getter, reading core_main costs 51
        /// GetImagesPath and FromFile calls. A caller that needs it more than once can keep the
        /// returned list.
        /// </summary>
        public static System.Windows.Forms.ImageList core_main
        {
            get
            {
                System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
                // Sets are listed in down, over, up order, so a set starting at index n has its
                // over image at n + 1 and its up image at n + 2. For example, max_down is 26,
                // max_over 27 and max_up 28.
                list.Images.AddRange(new System.Drawing.Image[]{
core_main_class_down,
core_main_class_over,
core_main_class_up,
core_main_close_down,
core_main_close_over,
core_main_close_up,
core_main_cloud_bg,
core_main_corlor_down,
core_main_corlor_over,
core_main_corlor_up,
core_main_download,
core_main_homework_down,
core_main_homework_over,
core_main_homework_up,
core_main_learn_down,
core_main_learn_over,
core_main_learn_up,
core_main_lesson_down,
core_main_lesson_over,
core_main_lesson_up,
core_main_loading,
core_main_lod_down,
core_main_lod_over,
core_main_lod_up,
core_main_logo,
core_main_mail,
core_main_max_down,
core_main_max_over,
core_main_max_up,
core_main_min_down,
core_main_min_over,
core_main_min_up,
core_main_more_down,
core_main_more_over,
core_main_more_up,
core_main_net,
core_main_networking,
core_main_networking_wrong,
core_main_normal_down,
core_main_normal_over,
core_main_normal_up,
core_main_score_down,
core_main_score_over,
core_main_score_up,
core_main_shop_down,
core_main_shop_over,
core_main_shop_up,
core_main_user,
core_main_wrong_down,
core_main_wrong_over,
core_main_wrong_up});
                return list;
            }
        }
        
        /// <summary>
        /// The setup button set has four states, each with the suffix 2 in its file name, and it
        /// appears in core_setup at indices 0 to 3 in the order disable, down, over, up.
        /// </summary>
        public static System.Drawing.Bitmap core_setup_Button_disable2 {
            get {
                return FromFile(GetImagesPath("core\\setup\\Button_disable2.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_setup_Button_down2 {
            get {
                return FromFile(GetImagesPath("core\\setup\\Button_down2.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_setup_Button_over2 {
            get {
                return FromFile(GetImagesPath("core\\setup\\Button_over2.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_setup_Button_up2 {
            get {
                return FromFile(GetImagesPath("core\\setup\\Button_up2.png"));
            }
        }
        
        /// <summary>
        /// Unlike its neighbours, this path points at an .ico file while the property is still
        /// typed Bitmap, so what comes back depends on how FromFile handles that file. It is index
        /// 4 in core_setup.
        /// </summary>
        public static System.Drawing.Bitmap core_setup_logo {
            get {
                return FromFile(GetImagesPath("core\\setup\\logo.ico"));
            }
        }
        
        public static System.Drawing.Bitmap core_setup_logo_about {
            get {
                return FromFile(GetImagesPath("core\\setup\\logo_about.png"));
            }
        }
        

        /// <summary>
        /// Builds a new list of the 6 setup images on every read: the four button states at 0 to 3,
        /// logo at 4 and logo_about at 5.
        /// </summary>
        public static System.Windows.Forms.ImageList core_setup
        {
            get
            {
                System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
                list.Images.AddRange(new System.Drawing.Image[]{
core_setup_Button_disable2,
core_setup_Button_down2,
core_setup_Button_over2,
core_setup_Button_up2,
core_setup_logo,
core_setup_logo_about});
                return list;
            }
        }

        /// <summary>
        /// The core\tool folder mixes sets of two, three, four and five states. add has four,
        /// disable, down, over and up, at indices 0 to 3 in core_tool.
        /// </summary>
        public static System.Drawing.Bitmap core_tool_add_disable {
            get {
                return FromFile(GetImagesPath("core\\tool\\add_disable.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_add_down {
            get {
                return FromFile(GetImagesPath("core\\tool\\add_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_add_over {
            get {
                return FromFile(GetImagesPath("core\\tool\\add_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_add_up {
            get {
                return FromFile(GetImagesPath("core\\tool\\add_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_cancel_select {
            get {
                return FromFile(GetImagesPath("core\\tool\\cancel_select.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_cancel_up {
            get {
                return FromFile(GetImagesPath("core\\tool\\cancel_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_close {
            get {
                return FromFile(GetImagesPath("core\\tool\\close.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_close_up {
            get {
                return FromFile(GetImagesPath("core\\tool\\close_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_down {
            get {
                return FromFile(GetImagesPath("core\\tool\\down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_downBG {
            get {
                return FromFile(GetImagesPath("core\\tool\\downBG.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_down_select {
            get {
                return FromFile(GetImagesPath("core\\tool\\down_select.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_down_up {
            get {
                return FromFile(GetImagesPath("core\\tool\\down_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_edit_disable {
            get {
                return FromFile(GetImagesPath("core\\tool\\edit_disable.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_edit_down {
            get {
                return FromFile(GetImagesPath("core\\tool\\edit_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_edit_over {
            get {
                return FromFile(GetImagesPath("core\\tool\\edit_over.png"));
            }
        }
        
        /// <summary>
        /// The edit set has five states, adding selected between over and up. Alphabetical order
        /// puts it at index 15 in core_tool, between edit_over at 14 and edit_up at 16.
        /// </summary>
        public static System.Drawing.Bitmap core_tool_edit_selected {
            get {
                return FromFile(GetImagesPath("core\\tool\\edit_selected.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_edit_up {
            get {
                return FromFile(GetImagesPath("core\\tool\\edit_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_file {
            get {
                return FromFile(GetImagesPath("core\\tool\\file.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_file_down {
            get {
                return FromFile(GetImagesPath("core\\tool\\file_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_file_over {
            get {
                return FromFile(GetImagesPath("core\\tool\\file_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_HighSchoolDIS {
            get {
                return FromFile(GetImagesPath("core\\tool\\HighSchoolDIS.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_over {
            get {
                return FromFile(GetImagesPath("core\\tool\\over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_tool_over_bg {
            get {
                return FromFile(GetImagesPath("core\\tool\\over_bg.png"));
            }
        }
        
        /// <summary>
        /// The second .ico in this file, again returned as Bitmap. As the last entry it is index 23
        /// in core_tool, so the list has 24 images.
        /// </summary>
        public static System.Drawing.Bitmap core_tool_PrimarySchoolDis {
            get {
                return FromFile(GetImagesPath("core\\tool\\PrimarySchoolDis.ico"));
            }
        }
        

        /// <summary>
        /// Builds a new list of the 24 tool images on every read. Index lookups must follow the
        /// array order below. For example, file is at 17, file_down at 18 and file_over at 19.
        /// </summary>
        public static System.Windows.Forms.ImageList core_tool
        {
            get
            {
                System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
                list.Images.AddRange(new System.Drawing.Image[]{
core_tool_add_disable,
core_tool_add_down,
core_tool_add_over,
core_tool_add_up,
core_tool_cancel_select,
core_tool_cancel_up,
core_tool_close,
core_tool_close_up,
core_tool_down,
core_tool_downBG,
core_tool_down_select,
core_tool_down_up,
core_tool_edit_disable,
core_tool_edit_down,
core_tool_edit_over,
core_tool_edit_selected,
core_tool_edit_up,
core_tool_file,
core_tool_file_down,
core_tool_file_over,
core_tool_HighSchoolDIS,
core_tool_over,
core_tool_over_bg,
core_tool_PrimarySchoolDis});
                return list;
            }
        }
        
        public static System.Drawing.Bitmap core_update_tbiao {
            get {
                return FromFile(GetImagesPath("core\\update\\tbiao.png"));
            }
        }
        
        /// <summary>
        /// The double underscore comes from the file name, which starts with an underscore:
        /// core_update plus _down.png gives core_update__down. It is index 1 in core_update.
        /// </summary>
        public static System.Drawing.Bitmap core_update__down {
            get {
                return FromFile(GetImagesPath("core\\update\\_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_update__over {
            get {
                return FromFile(GetImagesPath("core\\update\\_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap core_update__up {
            get {
                return FromFile(GetImagesPath("core\\update\\_up.png"));
            }
        }
        

        /// <summary>
        /// Builds a new list of the 4 update images on every read: tbiao at 0, then the _down,
        /// _over and _up states at 1 to 3.
        /// </summary>
        public static System.Windows.Forms.ImageList core_update
        {
            get
            {
                System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
                list.Images.AddRange(new System.Drawing.Image[]{
core_update_tbiao,
core_update__down,
core_update__over,
core_update__up});
                return list;
            }
        }

        /// <summary>
        /// Returns a new ImageList on every read, like the other lists, but adds no images. The
        /// core images are reached through the core_login, core_main and other groups instead.
        /// </summary>
        public static System.Windows.Forms.ImageList core
        {
            get
            {
                System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
                // AddRange with an empty array adds nothing, so Images.Count is 0 and any index
                // lookup on the result is out of range.
                list.Images.AddRange(new System.Drawing.Image[]{
                    });
                return list;
            }
        }
        
        /// <summary>
        /// Paths in the download group start at download\ with no core folder, so
        /// download_downloaded_disable2 reads download\downloaded_disable2.png. The downloaded set
        /// fills indices 0 to 3 of the download list.
        /// </summary>
        public static System.Drawing.Bitmap download_downloaded_disable2 {
            get {
                return FromFile(GetImagesPath("download\\downloaded_disable2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_downloaded_down2 {
            get {
                return FromFile(GetImagesPath("download\\downloaded_down2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_downloaded_over2 {
            get {
                return FromFile(GetImagesPath("download\\downloaded_over2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_downloaded_up2 {
            get {
                return FromFile(GetImagesPath("download\\downloaded_up2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_downloadgreen {
            get {
                return FromFile(GetImagesPath("download\\downloadgreen.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_downloading {
            get {
                return FromFile(GetImagesPath("download\\downloading.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_downloading_disable2 {
            get {
                return FromFile(GetImagesPath("download\\downloading_disable2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_downloading_down2 {
            get {
                return FromFile(GetImagesPath("download\\downloading_down2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_downloading_over2 {
            get {
                return FromFile(GetImagesPath("download\\downloading_over2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_downloading_up2 {
            get {
                return FromFile(GetImagesPath("download\\downloading_up2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_dustbin_disable2 {
            get {
                return FromFile(GetImagesPath("download\\dustbin_disable2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_dustbin_down2 {
            get {
                return FromFile(GetImagesPath("download\\dustbin_down2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_dustbin_over2 {
            get {
                return FromFile(GetImagesPath("download\\dustbin_over2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_dustbin_up2 {
            get {
                return FromFile(GetImagesPath("download\\dustbin_up2.png"));
            }
        }
        
        /// <summary>
        /// This set has disable, over and up files but no down, so it takes three slots in the
        /// download list, indices 14 to 16. Pause, which follows at 17, therefore starts one place
        /// earlier than it would with four states.
        /// </summary>
        public static System.Drawing.Bitmap download_managedownload_disable2 {
            get {
                return FromFile(GetImagesPath("download\\managedownload_disable2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_managedownload_over2 {
            get {
                return FromFile(GetImagesPath("download\\managedownload_over2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_managedownload_up2 {
            get {
                return FromFile(GetImagesPath("download\\managedownload_up2.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_pause_disable {
            get {
                return FromFile(GetImagesPath("download\\pause_disable.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_pause_down {
            get {
                return FromFile(GetImagesPath("download\\pause_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_pause_over {
            get {
                return FromFile(GetImagesPath("download\\pause_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_pause_up {
            get {
                return FromFile(GetImagesPath("download\\pause_up.png"));
            }
        }
        
        /// <summary>
        /// A single image at index 21 in download, between the four pause states at 17 to 20 and
        /// the four play states at 22 to 25.
        /// </summary>
        public static System.Drawing.Bitmap download_pitchon {
            get {
                return FromFile(GetImagesPath("download\\pitchon.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_play_disable {
            get {
                return FromFile(GetImagesPath("download\\play_disable.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_play_down {
            get {
                return FromFile(GetImagesPath("download\\play_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_play_over {
            get {
                return FromFile(GetImagesPath("download\\play_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_play_up {
            get {
                return FromFile(GetImagesPath("download\\play_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_undo_disable {
            get {
                return FromFile(GetImagesPath("download\\undo_disable.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_undo_down {
            get {
                return FromFile(GetImagesPath("download\\undo_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_undo_over {
            get {
                return FromFile(GetImagesPath("download\\undo_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_undo_up {
            get {
                return FromFile(GetImagesPath("download\\undo_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_uploadgreen {
            get {
                return FromFile(GetImagesPath("download\\uploadgreen.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_upload_disable {
            get {
                return FromFile(GetImagesPath("download\\upload_disable.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_upload_down {
            get {
                return FromFile(GetImagesPath("download\\upload_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap download_upload_up {
            get {
                return FromFile(GetImagesPath("download\\upload_up.png"));
            }
        }
        
        /// <summary>
        /// The file name starts with an underscore, which gives the double underscore in the name.
        /// download__disable is index 34 in the download list, with __down at 35 and __over at 36.
        /// </summary>
        public static System.Drawing.Bitmap download__disable {
            get {
                return FromFile(GetImagesPath("download\\_disable.png"));
            }
        }
        
        public static System.Drawing.Bitmap download__down {
            get {
                return FromFile(GetImagesPath("download\\_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap download__over {
            get {
                return FromFile(GetImagesPath("download\\_over.png"));
            }
        }

        /// <summary>
        /// Builds a new list of 37 images, indices 0 to 36, on every read. Adding a state file to a
        /// set in the middle, for example a managedownload down image, shifts the index of every
        /// image after it, so callers that use fixed indices must change with it.
        /// </summary>
        public static System.Windows.Forms.ImageList download
        {
            get
            {
                System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
                list.Images.AddRange(new System.Drawing.Image[]{
download_downloaded_disable2,
download_downloaded_down2,
download_downloaded_over2,
download_downloaded_up2,
download_downloadgreen,
download_downloading,
download_downloading_disable2,
download_downloading_down2,
download_downloading_over2,
download_downloading_up2,
download_dustbin_disable2,
download_dustbin_down2,
download_dustbin_over2,
download_dustbin_up2,
download_managedownload_disable2,
download_managedownload_over2,
download_managedownload_up2,
download_pause_disable,
download_pause_down,
download_pause_over,
download_pause_up,
download_pitchon,
download_play_disable,
download_play_down,
download_play_over,
download_play_up,
download_undo_disable,
download_undo_down,
download_undo_over,
download_undo_up,
download_uploadgreen,
download_upload_disable,
download_upload_down,
download_upload_up,
download__disable,
download__down,
download__over});
                return list;
            }
        }
        
        /// <summary>
        /// This group is one folder deeper, homework\syncdate, so the name has three parts before
        /// the file. Two button sets, bt2 and bt, and a third named button each have down, over and
        /// up states.
        /// </summary>
        public static System.Drawing.Bitmap homework_syncdate_bt2_down {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\bt2_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_syncdate_bt2_over {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\bt2_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_syncdate_bt2_up {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\bt2_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_syncdate_bt_down {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\bt_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_syncdate_bt_over {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\bt_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_syncdate_bt_up {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\bt_up.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_syncdate_button_down {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\button_down.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_syncdate_button_over {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\button_over.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_syncdate_button_up {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\button_up.png"));
            }
        }
        
        /// <summary>
        /// The only single image in homework_syncdate. It comes last at index 9, after the three
        /// sets of three at indices 0 to 8.
        /// </summary>
        public static System.Drawing.Bitmap homework_syncdate_tanhao {
            get {
                return FromFile(GetImagesPath("homework\\syncdate\\tanhao.png"));
            }
        }

        /// <summary>
        /// Builds a new list of the 10 syncdate images on every read. bt2 comes before bt because
        /// of the array order, so bt2_down is 0 and bt_down is 3.
        /// </summary>
        public static System.Windows.Forms.ImageList homework_syncdate
        {
            get
            {
                System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
                list.Images.AddRange(new System.Drawing.Image[]{
homework_syncdate_bt2_down,
homework_syncdate_bt2_over,
homework_syncdate_bt2_up,
homework_syncdate_bt_down,
homework_syncdate_bt_over,
homework_syncdate_bt_up,
homework_syncdate_button_down,
homework_syncdate_button_over,
homework_syncdate_button_up,
homework_syncdate_tanhao});
                return list;
            }
        }
        
        /// <summary>
        /// Files directly in the homework folder have two-part names. homework_syncdate does not
        /// include them, so callers use these properties directly.
        /// </summary>
        public static System.Drawing.Bitmap homework_annex {
            get {
                return FromFile(GetImagesPath("homework\\annex.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_Assignhomewor_lc {
            get {
                return FromFile(GetImagesPath("homework\\Assignhomewor_lc.png"));
            }
        }
        
        public static System.Drawing.Bitmap homework_blue_but_down {
            get {
                return FromFile(GetImagesPath("homework\\blue_but_down.png"));
            }
        }
        
        /// <summary>
        /// This property reads homework\blue_but_over.png. Pairs with blue_but_down, and like every
        /// other getter here it calls GetImagesPath and FromFile on each read and keeps nothing.
        /// </summary>
        public static System.Drawing.Bitmap homework_blue_but_over {
            get {
                return FromFile(GetImagesPath("homework\\blue_but_over.png"));
            }
        }
    }
}
#pragma warning restore 1591
