/*
 * Keeps named settings in an in-memory Hashtable keyed by property name and persists it to a file
 * under the application's temp folder. Properties go through Get and Set, which take the key from
 * a property-access lambda and read values back by converting their string form to the property's
 * type. Disk is touched only by Load, which replaces the table, Save, which overwrites the file,
 * and Remove, which deletes it.
 */
using DorlaTo.Common.XmlHelper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;
using log4net;
using System.IO;

namespace DorlaTo.Common.CharHelper
{
    /// <summary>
    /// 本地临时数据存储操作类
    /// </summary>
    public class LocalTempDataHelper
    {
        /// <summary>
        /// Holds values as set in this session or as returned by DictionarySerializer; Get converts
        /// through ToString so either form reads back.
        /// </summary>
        private IDictionary _hash;
        /// <summary>
        /// 初始化
        /// </summary>
        public LocalTempDataHelper()
        {
           _hash= new Hashtable();
        }
        public bool EnableAutoLogin
        {
            set
            {
                Set<bool>(a => a.EnableAutoLogin, value);
            }
            get
            {
                // An absent key, or a stored value that fails to convert, yields true.
                return Get<bool>(a => a.EnableAutoLogin,true);//默认true
            }
        } 
        private T Get<T>(Expression<Func<LocalTempDataHelper, T>> action, T defaultValue)
        {
            // The key is the member name of the lambda body, so a => a.EnableAutoLogin uses
            // "EnableAutoLogin".
            MemberExpression expr = (MemberExpression)action.Body;
            var value = defaultValue;
            if (expr != null)
            {
                var p_name = expr.Member.Name;
                PropertyInfo pi = expr.Member as PropertyInfo;
                if (_hash.Contains(p_name))
                {
                    try
                    {
                        var val = _hash[p_name].ToString();
                        // Conversion failures are logged and the default returned.
                        value = (T)TypeDescriptor.GetConverter(pi.PropertyType).ConvertFromString(val);
                    }
                    catch (Exception ex)
                    {
                        _logger.ErrorFormat("转换属性值【{0}】错误！-exception:{1}", p_name,ex.Message);
                    }
                }             
            }
            return value;
        }
        private void Set<T>(Expression<Func<LocalTempDataHelper, T>> action, T value)
        {
            MemberExpression expr = (MemberExpression)action.Body;
            if (expr != null)
            {
                var p_name = expr.Member.Name;              
                // Adds a new key or overwrites an existing one.
                if (_hash.Contains(p_name))
                {
                    _hash[p_name] = value;                   
                }
                else
                {
                    _hash.Add(p_name, value);
                }
            }
        }

        ILog _logger = LogManager.GetLogger("crypto");
        private static LocalTempDataHelper _instance;
        /// <summary>
        /// Created lazily on first access; it stays empty until Load is called.
        /// </summary>
        public static LocalTempDataHelper Instance
        {
            get
            {
                if (_instance != null)
                    return _instance;
                _instance = new LocalTempDataHelper();
                return _instance;
            }
        }

        public void Load()
        {
            var filePath = GetFilePathName();
            // A missing file resets to an empty table; a read error is logged and the previous
            // table is kept.
            if (!File.Exists(filePath)) { _hash = new Hashtable() ; return; }
            try
            {
                using (Stream s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    _hash = DictionarySerializer.Deserialize(s);
                }
            }
            catch (Exception ex) {
                _logger.ErrorFormat("加载文件【{0}】错误！-exception:{1}", filePath,ex.Message);
            }
        }
        public void Save()
        {
            var filePath = GetFilePathName();
            try
            {
                // FileMode.Create truncates any existing file, so it holds only the current table.
                using (Stream s = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    DictionarySerializer.Serialize(_hash, s);//序列话内存中的Dictionary 
                }
            }
            catch (Exception ex) {
                _logger.ErrorFormat("保存文件【{0}】错误！-exception:{1}", filePath,ex.Message);
            }
        }
        /// <summary>
        /// Deletes only the file; in-memory values remain and a later Save writes them again.
        /// </summary>
        public void Remove()
        {
            var filePath = GetFilePathName();
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("删除文件【{0}】错误！-exception:{1}", filePath, ex.Message);
            }
        }
        /// <summary>
        /// Also creates the temp folder if missing; example: BranchType A and ProductType B give
        /// temp\A.B.local.tmp under the base directory.
        /// </summary>
        private string GetFilePathName()
        {
            var relFile = "temp";
            var fileName = string.Format("{0}.{1}.{2}",XMlHelperForVType.Instance.BranchType ,XMlHelperForVType.Instance.ProductType,"local.tmp");
            var dirPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relFile);
            if (!Directory.Exists(dirPath)) { Directory.CreateDirectory(dirPath); }
            var filePath = Path.Combine(dirPath, fileName);
            return filePath;
        }

    }
}
