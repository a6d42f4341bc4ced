/*
 * Moves a whole teaching project between a DbDatasSerializer and the local SQLite store.
 * OpenProject follows links outward from the project: its flow nodes, each node's pages and
 * resources, the fills named by pages and by the project default, the resources those fills point
 * to, and the object properties of every collected resource. SaveProject first reloads the stored
 * project through OpenProject and deletes every row it reaches. It then adds or updates the
 * commidity, the project and every list, so rows that were dropped from the project do not
 * survive.
 */
using System.Collections.Generic;
using System.Linq;
using DorlaTo.DataAccess;
using DorlaTo.Model;
using DorlaTo.Model.Database;

namespace DorlaTo.BookPack.Dao
{
    /// <summary>
    /// 教学工程在本地数据库中的全部记录：商品、工程、环节、页、填充、资源和对象属性
    /// </summary>
    public class DbDatasSerializerRepository
    {
        /// <summary>
        /// 先删去工程原有的环节、页、填充、资源和对象属性，再写入dbdata里的，工程变少的部分不会留下
        /// </summary>
        public void SaveProject(DbDatasSerializer dbdata)
        {
            string prjId = dbdata.teach_project.id;
            DeleteProjectRows(prjId);
            // The commidity and project rows are not deleted first, only added or updated.
            DaoFactory.CreateCommidityDao(RepositoryType.SQLITE).AddOrUpdateCommidity(dbdata.commidity);
            DaoFactory.CreateTeachProjectDao(RepositoryType.SQLITE).AddOrUpdateProject(dbdata.teach_project);
            var nodeDao = DaoFactory.CreateTeachFlownodeDao(RepositoryType.SQLITE);
            // Lists are written parent to child: nodes, pages, fills, resources, then object
            // properties.
            dbdata.teach_flow_nodelist.ForEach(node => nodeDao.AddOrUpdateFlownode(node));
            var pageDao = DaoFactory.CreateTeachPageDao(RepositoryType.SQLITE);
            dbdata.teach_pagelist.ForEach(page => pageDao.AddOrUpdatePage(page));
            var fillDao = DaoFactory.CreateFillDao(RepositoryType.SQLITE);
            dbdata.filllist.ForEach(fill => fillDao.AddOrUpdateFill(fill));
            var resourceDao = DaoFactory.CreateResourceDao(RepositoryType.SQLITE);
            dbdata.resourcelist.ForEach(res => resourceDao.AddOrUpdateResource(res));
            var objectDao = DaoFactory.CreateTeachObjectDao(RepositoryType.SQLITE);
            dbdata.teach_object_propertylist.ForEach(obj => objectDao.AddOrUpdateObject(obj));
        }

        /// <summary>
        /// 读出工程；没有这个工程时返回null
        /// </summary>
        public DbDatasSerializer OpenProject(string prjID)
        {
            teach_project project;
            // An unknown id returns null before anything else is read. DeleteProjectRows relies on
            // this to skip deleting for a new project.
            if (!DaoFactory.CreateTeachProjectDao(RepositoryType.SQLITE).TryGetProject(p => p.id == prjID, out project))
            {
                return null;
            }
            var dbdata = new DbDatasSerializer { teach_project = project };
            commidity com;
            DaoFactory.CreateCommidityDao(RepositoryType.SQLITE).TryGetCommidity(c => c.id == prjID, out com);
            dbdata.commidity = com;
            dbdata.teach_flow_nodelist = DaoFactory.CreateTeachFlownodeDao(RepositoryType.SQLITE)
                .GetFlownodesByCriteria(n => n.project_id == prjID).OrderBy(n => n.node_index).ToList();
            var pageDao = DaoFactory.CreateTeachPageDao(RepositoryType.SQLITE);
            var fillDao = DaoFactory.CreateFillDao(RepositoryType.SQLITE);
            var resourceDao = DaoFactory.CreateResourceDao(RepositoryType.SQLITE);
            var objectDao = DaoFactory.CreateTeachObjectDao(RepositoryType.SQLITE);
            foreach (teach_flow_node node in dbdata.teach_flow_nodelist)
            {
                string nodeId = node.id;
                dbdata.teach_pagelist.AddRange(pageDao.GetPagesByCriteria(p => p.flow_node_id == nodeId).OrderBy(p => p.page_index));
                // A node's resources are found by chapter_id matching the node id.
                dbdata.resourcelist.AddRange(resourceDao.GetResourcesByCriteria(r => r.chapter_id == nodeId));
            }
            // Example: pages with back_fill_id A, A and null, plus a project default B, give fills
            // A and B; nulls are dropped and duplicates are read once.
            var fillIds = dbdata.teach_pagelist.Select(p => p.back_fill_id).Concat(new[] { project.def_page_fill_id }).Where(id => id != null).Distinct();
            foreach (string fillId in fillIds)
            {
                fill f;
                if (fillDao.TryGetFill(x => x.id == fillId, out f))
                {
                    dbdata.filllist.Add(f);
                    resource res;
                    string resId = f.resource_id;
                    // A fill's resource is added only when it is not already in the list, so no
                    // resource row appears twice.
                    if (resId != null && dbdata.resourcelist.All(r => r.id != resId) && resourceDao.TryGetResource(r => r.id == resId, out res))
                    {
                        dbdata.resourcelist.Add(res);
                    }
                }
            }
            // Runs after the fills, so the object properties of fill resources are collected too.
            foreach (resource res in dbdata.resourcelist)
            {
                string resId = res.id;
                dbdata.teach_object_propertylist.AddRange(objectDao.GetObjectsByCriteria(o => o.res_id == resId));
            }
            return dbdata;
        }

        private static void DeleteProjectRows(string prjId)
        {
            // Only rows that OpenProject can reach from the stored project are deleted; a missing
            // project means there is nothing to delete.
            var old = new DbDatasSerializerRepository().OpenProject(prjId);
            if (old == null)
            {
                return;
            }
            // Deletion runs from object properties back to flow nodes, the reverse of the write
            // order in SaveProject.
            DaoFactory.CreateTeachObjectDao(RepositoryType.SQLITE).DeletObjects(old.teach_object_propertylist);
            DaoFactory.CreateResourceDao(RepositoryType.SQLITE).DeletResources(old.resourcelist);
            DaoFactory.CreateFillDao(RepositoryType.SQLITE).DeletFills(old.filllist);
            DaoFactory.CreateTeachPageDao(RepositoryType.SQLITE).DeletPages(old.teach_pagelist);
            DaoFactory.CreateTeachFlownodeDao(RepositoryType.SQLITE).DeletFlownodes(old.teach_flow_nodelist);
        }
    }
}
