/*
 * Paged local resource list contract: resources, page count, current page, checked resources and a
 * redraw of the current page.
 */
using System.Collections.Generic;
using DorlaTo.Model.ResModel.Vo;

namespace DorlaTo.Read.ResourceManager
{
    /// <summary>
    /// 阅读器当前页上的本地资源列表（分页显示）
    /// </summary>
    public interface ILocalResourceManager
    {
        List<ResourceVo> Resources { get; set; }

        int PageCount { get; }

        int CurrentPage { get; set; }

        List<ResourceVo> GetSelectedResource();

        void RefreshGrid();
    }
}
