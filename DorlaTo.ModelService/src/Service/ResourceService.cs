/*
 * Creates resource objects from a list of file paths through ResourceAction. It does this either
 * directly or behind a modal FileCopyProcessView that copies the files while showing progress. The
 * handler passed in is attached to the action or to the dialog, so callers get its events in both
 * cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.Model.ResModel;
using DorlaTo.ModelService.ResAction;
using System.ComponentModel.Design;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.ModelService.ServiceEventArgs;

namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 资源服务类
    /// </summary>
    public class ResourceService
    {

        /// <summary>
        /// A null list, or one with any empty entry, skips the progress dialog and builds resources
        /// directly. Only lists whose entries are all non-empty go through the dialog, whose
        /// ResourceBases become the result.
        /// </summary>
        public List<ResourceBase> CreateResourcesWithProgress(string[] fileList, ResourceParam resourceParam, EventHandler<ResourceEventArgs> AfterCreateResourceHandler)
        {
            if (IsEmptyFileList(fileList))
            {
                return CreateResources(fileList, resourceParam, AfterCreateResourceHandler);
            }
            else // 显示进度条复制资源
            {
                FileCopyProcessView progressForm = new FileCopyProcessView(fileList, resourceParam);
                progressForm.AfterCreateResourceHandler += AfterCreateResourceHandler;
                progressForm.ShowDialog();
                return progressForm.ResourceBases;
            }
        }

        public List<ResourceBase> CreateResources(string[] fileList, ResourceParam resourceParam, EventHandler<ResourceEventArgs> AfterAddResourceHandler)
        {
            // 返回结果
            List<ResourceBase> resourcelst = new List<ResourceBase>();
            // 操作资源
            ResourceAction action = new ResourceAction();
            action.AfterAddResourceHandler += AfterAddResourceHandler;
            // 资源地址队列
            fileList = NormalizeFileList(fileList);
            // 根据资源地址队列循环创建资源对象
            foreach (string filePath in fileList)
            {
                ResourceBase aResource = action.CreateResourceModel(filePath, resourceParam);
                resourcelst.Add(aResource);
            }
            return resourcelst;
        }

        /// <summary>
        /// 处理资源的地址
        /// 如果为null，则添加一个空资源地址
        /// 其他情况复制到数组
        /// </summary>
        /// <param name="fileList"></param>
        /// <returns>处理后的资源地址数组</returns>
        private string[] NormalizeFileList(string[] fileList)
        {
            if (fileList == null)
            {
                return new string[] { string.Empty };
            }
            string[] files = new string[fileList.Length];
            fileList.CopyTo(files, 0);
            return files;
        }

        private bool IsEmptyFileList(string[] fileList)
        {
            if (fileList == null)
            {
                return true;
            }

            // True if at least one entry is null or empty; for example, { "a.ppt", "" } gives
            // true.
            return fileList.Where(f => string.IsNullOrEmpty(f)).Count() > 0;
        }
    }
}
