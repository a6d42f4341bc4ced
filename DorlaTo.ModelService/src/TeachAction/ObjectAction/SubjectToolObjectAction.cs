/*
 * Object action for subject-tool objects that keeps the object's InitID text in its resource file.
 * Save writes InitID to ResourceFileName and replaces any earlier content. Load reads the whole
 * file back into InitID, so the two calls form a round trip.
 */
using System;
using System.Collections.Generic;
using DorlaTo.Model.TeachModel;
using TeachModels = DorlaTo.Model.TeachModel.Object;
using DorlaTo.ModelService.TeachAction;
using System.IO;
using log4net;
using System.Reflection;

namespace DorlaTo.ModelService.TeachAction.ObjectAction
{
  public  class SubjectToolObjectAction:ObjectBaseAction
    {
        public SubjectToolObjectAction()
            : base()
        {
        }

       #region 日志
       private static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
       #endregion
       #region 成员保存
       static List<int> _GeometryDtas = new List<int>
            {
          45432,45433,45445,
            45434,45435,45436,
            45437,45444,45438,
            45439,45440,45441,
            45442,45443
            };

       static List<int> _OtherDtas = new List<int>
            {            
          
            };
       #endregion


        #region 方法

       public override void Save(TeachObjectBase obj)
       {
           base.Save(obj);
          var subjectObj= ((TeachModels.SubjectToolObject)obj);
          // The base Save does nothing, so the file holds only InitID. For example, an InitID of
          // "abc" leaves the file containing exactly abc.
          SaveFile(obj.ResourceFileName, subjectObj.InitID);
       }

       public void SaveFile(string filename,string context)
       {
           StreamWriter sw = new StreamWriter(filename);
           sw.Write(context);
           sw.Close();
       }

       public override void Load(TeachObjectBase obj)
       {
           base.Load(obj);
           var subjectObj = ((TeachModels.SubjectToolObject)obj);
           // Load expects the file that Save wrote; if the file is missing, the reader throws.
           StreamReader sr = new StreamReader(subjectObj.ResourceFileName);
           subjectObj.InitID = sr.ReadToEnd();
           sr.Close();
           subjectObj.NewObj = false;   //否则会变成新对象
       }
       #endregion

    }


    public class LearningApi
    {

        private const string dllName = "dscif.dll";

    }
}
