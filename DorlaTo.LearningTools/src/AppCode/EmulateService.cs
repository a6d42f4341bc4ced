/*
 * Loads a catalog of experiment entries from an XML file into an in-memory list and lets callers
 * filter that list by display text or by any predicate. The LearningFace given to the constructor
 * picks which FileType group is read and which folder the file names are joined to. AddControl is
 * separate from the catalog: it replaces a host control's children with a player, decrypts the
 * dragged data and loads the result into that player. The parameterless constructor never loads,
 * so every query on it returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Practices.Unity;
using DorlaTo.Common;
using DorlaTo.Common.Crypto;
using DorlaTo.Common.ICore;
using DorlaTo.CommonCon;
using DorlaTo.CommonCon.DataDrag;
using DorlaTo.Model.ServerModel;
using MyApp =   DorlaTo.Platform.Core.App.MyApp;
using DorlaTo.CommonCon.Annimal;
using DorlaTo.LearningTools.AppCode;
using System.IO;
using DorlaTo.LearningTools.ToolModel;

namespace DorlaTo.LearningTools.AppCode
{
    /// <summary>
    /// 物理实验（要用到的实体）
    /// </summary>
    public class EmulateService
    {
        /// <summary>
        /// Set only by the loading constructor; it picks both the FileType group and the folder
        /// used by loaddata.
        /// </summary>
        private LearningFace _facemodel;
        /// <summary>
        /// Filled as an out value by GetStr inside loaddata, then copied onto every loaded entry.
        /// </summary>
        private DorlaTo.LearningTools.ToolModel.DragAct _ptype;
        public EmulateService()
        {
        }
        /// <summary>
        /// 要传的值
        /// </summary>
        /// <param name="facemode"></param>
        public EmulateService(LearningFace facemode)
        {
            _facemodel = facemode;
            loaddata();
        }

     
        /// <summary>
        /// Replaced wholesale by loaddata.
        /// </summary>
        private   List<EmulateModel> _cache = new List<EmulateModel>(); 

        /// <summary>
        /// 过滤条件后的实验数据
        /// </summary>
        /// <returns></returns>
        public List<EmulateModel> GetDataBy(string title)
        {
            // Contains is case-sensitive; an empty title matches every entry, and a null title
            // throws.
            var querydata = _cache.Where(s => s.display.Contains(title));
            return querydata.ToList();
        }
        public List<EmulateModel> GetDataBy(Func<EmulateModel,bool> pre)
        {
            var querydata = _cache.Where(pre);
            return querydata.ToList();
        }
        //实验需要添加
        public void AddControl(Control ctrl, StructDrag data)
        {
            // Children are copied to an array first because Clear only detaches them; disposing
            // them afterward frees their resources.
            var old = ctrl.Controls.Cast<Control>().ToArray();
            ctrl.Controls.Clear();
            foreach (var c in old)
            {
                c.Dispose();
            }

            var swf = new UcSWFPlayer();
            swf.Name = "swfplayer";
            swf.Size = new System.Drawing.Size(500, 500);
            // With Fill docking, the player takes the parent's full client area, so the fixed size
            // above does not apply once it is added.
            swf.Dock = DockStyle.Fill;
            ctrl.Controls.Add(swf);

            // Resolves the ICryptoService registered under the name "crypto" in the application's
            // Unity container.
            ICryptoService o = MyApp.ServiceLocator.GetInstance<Microsoft.Practices.Unity.IUnityContainer>()
                .Resolve<ICryptoService>("crypto");

            var temp = o.Decrypt(data.Data.ToString(), new SignInfo3());

            swf.LoadStream(temp);

            
        }

        
        private void loaddata()
        {
            string path = CommonFileDefine.EmulateFile;
            var doc = XElement.Load(path);
            // An element with no name attribute throws NullReferenceException here when the query
            // runs.
            var target = doc.Descendants("FileType").Where(c => c.Attribute("name").Value == NewLearningConfigHelper.GetInstance().GetStr(_facemodel,out _ptype));

            string pathtemp;
            // MathSharpModel uses the math image folder, PhysicalEmulate the physical folder, and
            // every other face falls through to the chemical folder.
            if (_facemodel == LearningFace.MathSharpModel)
            {
                pathtemp = CommonFileDefine.MathImageModel;
            }
            else
            {
                pathtemp = _facemodel == LearningFace.PhysicalEmulate ? CommonFileDefine.PhysicalAnimal : CommonFileDefine.ChemicalAnimal;
            }
            // The display, filename and index attributes are required and a missing one throws, as
            // does a non-numeric index; a missing key becomes an empty keyword.
            var query = target.Descendants("File").Select(s => new EmulateModel()
            {
                display = s.Attribute("display").Value,
                filename = Path.Combine(pathtemp, s.Attribute("filename").Value),
                index =Convert.ToInt32( s.Attribute("index").Value),
                Ptype=_ptype,
                KeyWord=s.Attribute("key")==null?"":s.Attribute("key").Value
                
            }
            );
            // The queries are lazy, so the file's contents are only read into models at this
            // ToList.
            _cache = query.ToList();
           
        }

    }

    public enum EnumLearning
    {
        /// <summary>
        /// 语文
        /// </summary>
        Chinese=0,
        /// <summary>
        /// 数学
        /// </summary>
        Math=1 ,
        /// <summary>
        /// 物理
        /// </summary>
        Physical =2,
        /// <summary>
        /// 化学
        /// </summary>
        Chemical=3,
        /// <summary>
        /// 历史
        /// </summary>
        History=4
    }

    public enum LearningFace
    {
        PhysicalEmulate=0,
       
        PhysicalDraw=1,

        PhysicalModel=2,

        ChineseFace = 3,

        MathFaceSymbol =4,

        MathFaceFormula=5,

        MathBasicFormula=6,

          MathSharpModel=7,

        MathFaceSharp=8,

         ChemicalEmulate=9,

         ChemicalDraw=10,

        ChemicalStructure = 11,

        ChineseHistory=12,

        WorldHistory = 13,

        Default=14
    }
}
