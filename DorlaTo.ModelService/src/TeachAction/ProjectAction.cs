/*
 * Builds a new, empty courseware project with default catalogue values and prepares its thumbnail
 * folder. It also copies a bundled cover image for a book. CreateProject fills in the commidity
 * record and links the teach project to it by giving both the same id; no save call is made here.
 */
using System;
using DorlaTo.Model.TeachModel;
using DorlaTo.Model.ResModel;
using DorlaTo.Common;
using DorlaTo.Common.FileHelper;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Common.Global;
using DorlaTo.Model.Database;
using DorlaTo.Model;
using DorlaTo.Model.CommidityModel;
using SysDicHelper = DorlaTo.Common.SysDicHelper;
using System.IO;

namespace DorlaTo.ModelService.TeachAction
{
    public class ProjectAction
    {
        #region 方法
        public ProjectModel CreateProject()
        {
          ProjectModel  projectModel = new ProjectModel();
            //生成教具的资源
            commidity commidity = projectModel.commidity;
            commidity.platform_id = commidity.GenerateEncKey();
            commidity.user_platform_id = GlobalVariant.Instance.User.id;
           
            // teach_project.id is set to this id below, so both records share one key.
            commidity.id = commidity.MakePid();
            commidity.relation_com_id = string.Empty;
            commidity.com_name = "";
            commidity.com_type = 1000;
            commidity.com_type_name = SysDicHelper.SysDicHelper.MapId2Name((int)(commidity.com_type));
            // Uses a fixed name when the dictionary has no entry for the type id.
            if (string.IsNullOrEmpty(commidity.com_type_name))
            {
                commidity.com_type_name = "课件";
            }

            commidity.content_type = 181;
            commidity.content_type_name = SysDicHelper.SysDicHelper.MapId2Name((int)(commidity.content_type.Value));

            commidity.usergroup_type = 195;
            commidity.usergroup_name = SysDicHelper.SysDicHelper.MapId2Name((int)(commidity.usergroup_type.Value));
            commidity.shelf_type = 0;
            commidity.price = 0;
            // Times use the sortable "s" format, for example yyyy-MM-ddTHH:mm:ss.
            commidity.book_in_time = DateTime.Now.ToString("s");
            commidity.modified_time = DateTime.Now.ToString("s");
            commidity.importer = GlobalVariant.Instance.User.account;
            commidity.modifier = GlobalVariant.Instance.User.account;
            commidity.sys_version = "3.0.0.0";
            commidity.download_times = 0;
            commidity.recommend = 0;

            commidity.imported_time = DateTime.Now.ToString("s");
            commidity.last_read_time = DateTime.Now.ToString("s");
            commidity.last_read_pageindex = 0;
            commidity.download_time = DateTime.Now.ToString("s");
            commidity.update_time = DateTime.Now.ToString("s");
            commidity.data_status = 0;  //0 - 初始化状态   1 - 为已完成解析课本  2  - 已上传到云端

            teach_project teach_project = projectModel.Teach_project;
            teach_project.id = commidity.id;
            teach_project.tag = @"http://publisher.example/";
                    
            
         
            
            FileHelper.ClearOrCreatePath(projectModel.ThumbsDir);

            return projectModel;
        }

        public String MakeCoverFile(BookModel bookModel)
        {
            // The same bundled image is copied for every book, and the destination path is
            // returned.
            FileHelper.CopyFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"img\bookshelf\kejian_beike.png"), bookModel.ConverFullFileName);

            return bookModel.ConverFullFileName;
        }


        #endregion

    }
}
