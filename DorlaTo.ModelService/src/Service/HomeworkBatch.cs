/*
 * Collects homework, homework answer and homework topic entities into separate public add and
 * delete lists so they can be handled later as one batch. Each Add_ method passes its entity to
 * AddModel with a predicate that matches on id, so a list holds at most one entry per id. When an
 * entity with that id is already queued, its fields are overwritten in place from the newer one.
 * Nothing here clears or consumes the lists, so callers share and drain them directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DorlaTo.Model.Database;
using EmitMapper;

namespace DorlaTo.ModelService.Service
{
    //<***************************************作业操作批处理***********************************************>
    public class HomeworkBatch
    {
        #region 批处理对象
        //作业对象
        public List<homework> _homeworkDelete = new List<homework>();//删除列表
        public List<homework_answer> _homeworkAnswerDelete = new List<homework_answer>();
        public List<homework_topic> _homeworkTopicDelete = new List<homework_topic>();

        //添加列表
        public List<homework> _homeworkAdd = new List<homework>();
        public List<homework_answer> _homeworkAnswerAdd = new List<homework_answer>();
        public List<homework_topic> _homeworkTopicAdd = new List<homework_topic>();
        #endregion

        #region
        public void Add_HomeworkAddedModel(DorlaTo.Model.Database.homework model)
        {
            // The predicate captures model.id, so each call matches against the id of the entity
            // being queued.
            AddModel(model, _homeworkAdd, h => h.id == model.id);
        }
        public void Remove_HomeworkAddedModel(DorlaTo.Model.Database.homework model)
        {
        }
        public void Add_HomeworkDeletedModel(DorlaTo.Model.Database.homework model)
        {
            AddModel(model, _homeworkDelete, h => h.id == model.id);
        }
        public void Remove_HomeworkDeletedModel(DorlaTo.Model.Database.homework model)
        {
        }
        public void Add_HomeworkAnswerAddedModel(DorlaTo.Model.Database.homework_answer model)
        {
            AddModel(model, _homeworkAnswerAdd, h => h.id == model.id);
        }
        public void Remove_HomeworkAnswerAddedModel(DorlaTo.Model.Database.homework_answer model)
        {
        }
        public void Add_HomeworkAnswerDeletedModel(DorlaTo.Model.Database.homework_answer model)
        {
            AddModel(model, _homeworkAnswerDelete, h => h.id == model.id);
        }
        public void Remove_HomeworkAnswerDeletedModel(DorlaTo.Model.Database.homework_answer model)
        {
        }
        public void Add_HomeworkTopicsAddedModel(DorlaTo.Model.Database.homework_topic model)
        {
            AddModel(model, _homeworkTopicAdd, h => h.id == model.id);
        }
        public void Remove_HomeworkTopicsAddedModel(DorlaTo.Model.Database.homework model)
        {
        }
        public void Add_HomeworkTopicsDeletedModel(DorlaTo.Model.Database.homework_topic model)
        {
            AddModel(model, _homeworkTopicDelete, h => h.id == model.id);
        }
        public void Remove_HomeworkTopicsDeletedModel(DorlaTo.Model.Database.homework model)
        {
        }

        #endregion
        /// <summary>
        /// Upserts into modelList by the caller's predicate: the first match is updated, otherwise
        /// model is appended. Example: queuing an entity with id 5 and then a second one with id 5
        /// leaves one list entry. That entry is the first object, now carrying the second one's
        /// values, and the second object itself is never stored.
        /// </summary>
        void AddModel<H>(H model, IList<H> modelList, Func<H, bool> predicate) where H : IEntity
        {
            var item = modelList.FirstOrDefault(predicate);
            if (item != null)
            {
                //覆盖原对象
                var mapper = new EmitMapper.ObjectMapperManager().GetMapper<H, H>();
                // Copies from model into item, so the list keeps the reference it already held and
                // anyone holding that reference sees the new values.
                mapper.Map(model,item);
                return;
            }
            modelList.Add(model);
        }

    }
}
