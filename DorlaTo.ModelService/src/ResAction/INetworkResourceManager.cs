/*
 * Describes a paged list of ResourceSearchVo items with page size, current page and total, plus
 * delete, insert and refresh operations that take item lists.
 */
using System.Collections.Generic;
using DorlaTo.Model.Database;

namespace DorlaTo.ModelService.ResAction
{
    public interface INetworkResourceManager
    {
        List<ResourceSearchVo> Resources { get; set; }

        int PageSize { get; set; }

        int CurrentPage { get; set; }

        int Total { get; set; }

        void Delete(IList<ResourceSearchVo> list);

        void Insert(IList<ResourceSearchVo> list);

        void RefreshList(IList<ResourceSearchVo> list);
    }
}
