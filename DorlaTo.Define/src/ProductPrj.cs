/*
 * Decides at start-up which product type and branch the application runs as, and hands out the
 * configuration objects for them. The constructor first reads the version from update.xml, then
 * fixes the product type and reads the branch from versiontype.config. It then registers one
 * factory per resource key in _actionBranchCache and builds Resource through CreateProductClass,
 * so the branch must be known before that lookup runs. Every lookup appends the branch or product
 * name to a base key or method name, and falls back to the plain name when no override exists. The
 * Invoke methods apply the same rule to methods found by reflection, and Dispose removes the
 * registered factories again.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using DorlaTo.Common;

namespace DorlaTo.Define
{
    /// <summary>
    /// 产品项目类
    /// </summary>
    public class ProductPrj : IDisposable
    {
        /// <summary>
        /// 发布环境
        /// </summary>
        private const string _release = "Release";
        /// <summary>
        /// 调试环境
        /// </summary>
        private const string _debug = "Build";
        /// <summary>
        /// 委托类型缓存器
        /// </summary>
        private Dictionary<string, Func<object[], IProductClass>> _actionBranchCache = new Dictionary<string, Func<object[], IProductClass>>();
        /// <summary>
        /// 委托类型缓存器
        /// </summary>
        private Dictionary<string, Func<object[], IProductClass>> _actionProductCache = new Dictionary<string, Func<object[], IProductClass>>();
        /// <summary>
        /// 项目资源接口常量值
        /// </summary>
        public string PRODUCTRESCONSTANT = "productRes";
       
        /// <summary>
        /// 构造函数
        /// </summary>
         public ProductPrj()
        {
            //系统版本号
            Version = GetVersion().Trim();
            //初始化应用产品类型
            ProductType = GetBuild_ProductType();
            //初始化应用分支类型
            BranchType = GetBuild_BranchType();
            //注册项目资源类型
            RegisterResouceClass_Product();
             //创建项目资源类
            Resource=(IProductRes)CreateProductClass(PRODUCTRESCONSTANT, null);
        }
        /// <summary>
        /// 平台版本号
        /// </summary>
        public string Version { get;private set; }
        /// <summary>
        /// 项目类型
        /// </summary>
        public ProductType ProductType { get; private set; }
        /// <summary>
        /// 分支类型
        /// </summary>
        public BranchType BranchType { get; private set; }

        /// <summary>
        /// Maps the product enum to its capitalised display form; for example ProductType.sPad
        /// gives "SPad". Any value not listed falls into the default case and yields an empty
        /// string.
        /// </summary>
        public string ProjectType
        {
            get
            {
                string projectType = "";
                //设置项目类型
                switch (ProductType)
                {
                    case ProductType.student:
                        projectType = "Student";
                        break;
                    case ProductType.sPad:
                        projectType = "SPad";
                        break;
                    case ProductType.teacher:
                        projectType = "Teacher";
                        break;
                    case ProductType.localteachs:
                        projectType = "LocalTeachs";
                        break;
                    case ProductType.resPlatform:
                        projectType = "ResPlatform";
                        break;
                    case ProductType.OrgManager:
                        projectType = "OrgManager";
                        break;
                    default:
                        break;
                }
                return projectType;
            }
        }
        /// <summary>
        /// 获取附带分支类型进行分支控制的识别标志
        /// </summary>
        /// <param name="name">原始名称</param>
        /// <returns>分支控制的识别标志</returns>
        private string GetBranchName(string name)
        {
            // Builds the lookup key for a branch override. With branch common the name is returned
            // unchanged, so common always uses the base entry. Example: "productRes" under branch
            // belrotro becomes "productRes_belrotro".
            var branchName = name;
            // Enum.GetName returns the member name exactly as declared, so the suffix matches the
            // registration keys letter for letter, as in "_common2x".
            if(BranchType!=Define.BranchType.common)
             branchName += "_" + Enum.GetName(typeof(BranchType), BranchType);
           return branchName;
        }
        /// <summary>
        /// 获取附带应用产品类型进行分支控制的识别标志
        /// </summary>
        /// <param name="name">原始名称</param>
        /// <returns>分支控制的识别标志</returns>
        private string GetProductName(string name)
        {
            // Works like GetBranchName but keys on product type. Student is the base and keeps the
            // plain name; any other type adds its enum name. With ProductType fixed to teacher,
            // "Load" becomes "Load_teacher".
            var productName = name ;
            if (ProductType != Define.ProductType.student)
                productName += "_" + Enum.GetName(typeof(ProductType), ProductType);
            return productName;
        }
        /// <summary>
        /// 应用环境
        /// </summary>
        public string BuildEnv
        {
            get
            {
                // GetBuild_Env returns the _debug constant "Build", so BuildEnv is "Build". As a
                // result DebugAction runs its delegate, ReleaseAction does not, and GetEnvConstant
                // returns "debug".
                return GetBuild_Env();
            }
        }
        /// <summary>
        /// 当为发布环境时执行指定Action
        /// </summary>
        /// <param name="action">Action</param>
        public void ReleaseAction(Action action)
        { 
            // A null action is ignored rather than raising an error. The environment is read again
            // through BuildEnv on every call.
            if(BuildEnv==_release && action!=null)
            action();
        }
        /// <summary>
        /// 当为调试环境时执行指定Action
        /// </summary>
        /// <param name="action">Action</param>
        public void DebugAction(Action action)
        {
            if (BuildEnv ==_debug && action != null)
                action();
        }
        /// <summary>
        /// 获取调试环境常量
        /// </summary>
        public string GetEnvConstant()
        {
            // Any value other than "Build" maps to "release", so only the debug case needs its own
            // test.
            if (BuildEnv == _debug)
                return "debug";
            return "release";
        }
        /// <summary>
        /// 创建项目环境类
        /// </summary>
        /// <param name="name">原始类名</param>
        /// <param name="paramters">paramters</param>
        /// <returns>项目环境类</returns>
        public IProductClass CreateProductClass(string name, params Object[] paramters)
        {
            // Prefers the branch-specific factory and falls back to the base key. With the teacher
            // set registered, branch zaldara finds "productRes_zaldara". Branch caldario has no
            // teacher entry, so "productRes" and ProductRes_t_common are used. If neither key is
            // registered, the dictionary indexer throws KeyNotFoundException. The paramters array
            // goes to the factory unchanged; the constructor passes null, which the registered
            // lambdas ignore.
            var className = GetBranchName(name);
            if (_actionBranchCache.ContainsKey(className))
                return _actionBranchCache[className](paramters);
            else
                return _actionBranchCache[name](paramters);
        }
        /// <summary>
        /// 注册分支类型action
        /// </summary>
        /// <param name="name">分支类型标志</param>
        /// <param name="createAction">创建action</param>
        public void RegisterBranchClassCreateAction(string name, Func<Object[], IProductClass> createAction)
        {
            // The first registration wins, and a second call with an existing key is silently
            // ignored. To replace a factory, call UnRegisterBranchClassCreateAction first.
            if (!_actionBranchCache.ContainsKey(name))
                _actionBranchCache.Add(name, createAction);
        }
        /// <summary>
        /// 注破分支类型action
        /// </summary>
        /// <param name="name">分支类型标志</param>
        public void UnRegisterBranchClassCreateAction(string name)
        {
            // Removing a key that is not present does nothing.
            if (_actionBranchCache.ContainsKey(name))
                _actionBranchCache.Remove(name);
        }

        /// <summary>
        /// 注册产品类型action
        /// </summary>
        /// <param name="name">产品类型标志</param>
        /// <param name="createAction">创建action</param>
        public void RegisterProductClassCreateAction(string name, Func<Object[], IProductClass> createAction)
        {
            // Follows the same first-wins rule as the branch registry, but on _actionProductCache,
            // which CreateProductClass does not read.
            if (!_actionProductCache.ContainsKey(name))
                _actionProductCache.Add(name, createAction);
        }
        /// <summary>
        /// 注破产品类型action
        /// </summary>
        /// <param name="name">产品类型标志</param>
        public void UnRegisterProductClassCreateAction(string name)
        {
            // Removing a key that is not present does nothing.
            if (_actionProductCache.ContainsKey(name))
                _actionProductCache.Remove(name);
        }
        /// <summary>
        /// 执行实例的指定分支方法，若分支方法不存在，则使用普通方法
        /// </summary>
        /// <param name="instance">实例对象</param>
        /// <param name="name">方法名</param>
        /// <param name="parameters">参数列表</param>
        /// <returns>方法结果</returns>
        public object InvokeBranchMethod(Object instance,string name, params object[] parameters)
        {
            // GetType gives the runtime type, so methods declared on a subclass are found. A null
            // instance throws NullReferenceException here.
            return InvokeBranchMethod(instance.GetType(),name,instance,parameters);
        }
        /// <summary>
        /// 执行实例的指定分支静态方法，若分支方法不存在，则使用普通方法
        /// </summary>
        /// <param name="type">实例类型</param>
        /// <param name="name">方法名</param>
        /// <param name="parameters">参数列表</param>
        /// <returns>方法结果</returns>
        public object InvokeStaticBranchMethod(Type type, string name, params object[] parameters)
        {
            // Passes a null target, for use with static methods.
            return InvokeBranchMethod(type, name, null, parameters);
        }
        /// <summary>
        /// 执行实例的指定分支方法，若分支方法不存在，则使用普通方法
        /// </summary>
        /// <param name="t">类型</param>
        /// <param name="name">方法名</param>
        /// <param name="instance">实例实例</param>
        /// <param name="parameters">参数列表</param>
        /// <returns>方法结果</returns>
        private object InvokeBranchMethod(Type t, string name, Object instance, object[] parameters)
        {
            // Tries the branch-suffixed name first and only then the plain name; for example
            // "Refresh" under branch belrotro looks for "Refresh_belrotro". Both lookups cover
            // public and non-public, static and instance members. No parameter types are given, so
            // an overloaded name makes GetMethod throw AmbiguousMatchException.
            var method = t.GetMethod(GetBranchName(name), BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // A new DynamicMethodExecutor is built on every call; nothing is cached between
            // invocations.
            return new DynamicMethodExecutor(method).Execute(instance, parameters);
        }
        /// <summary>
        /// 执行实例的指定产品方法，若产品方法不存在，则使用普通方法
        /// </summary>
        /// <param name="instance">实例对象</param>
        /// <param name="name">方法名</param>
        /// <param name="parameters">参数列表</param>
        /// <returns>方法结果</returns>
        public object InvokeProductMethod(Object instance, string name, params object[] parameters)
        {
            // Uses the runtime type of the instance; a null instance throws NullReferenceException
            // here.
            return InvokeProductMethod(instance.GetType(), name, instance, parameters);
        }
        /// <summary>
        /// 执行实例的指定产品静态方法，若产品方法不存在，则使用普通方法
        /// </summary>
        /// <param name="type">实例类型</param>
        /// <param name="name">方法名</param>
        /// <param name="parameters">参数列表</param>
        /// <returns>方法结果</returns>
        public object InvokeStaticProductMethod(Type type, string name, params object[] parameters)
        {
            // Passes a null target, for use with static methods.
            return InvokeProductMethod(type, name, null, parameters);
        }
        /// <summary>
        /// 执行实例的指定产品方法，若产品方法不存在，则使用普通方法
        /// </summary>
        /// <param name="t">类型</param>
        /// <param name="name">方法名</param>
        /// <param name="instance">实例实例</param>
        /// <param name="parameters">参数列表</param>
        /// <returns>方法结果</returns>
        private object InvokeProductMethod(Type t, string name, Object instance, object[] parameters)
        {
            // Uses the same two-step lookup as InvokeBranchMethod, but the suffix is the product
            // type. With the fixed teacher type, "Save" is tried as "Save_teacher" before "Save".
            // An overloaded name makes GetMethod throw AmbiguousMatchException.
            var method = t.GetMethod(GetProductName(name), BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return new DynamicMethodExecutor(method).Execute(instance, parameters);
        }
        #region IDisposable 成员
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
           // Removes only the resource factories. The Resource instance built in the constructor
           // is still referenced and can still be used.
           UnRegisterResouceClass();
        }

      
        #endregion
        #region 平台平台13.7.02输出执行模式能力

        /// <summary>
        /// 获取平台运行模式 如果是64位环境运行就返回64 否则返回 32
        /// </summary>
        public int PlateFormRunMode
        {
            get
              {
                  // IntPtr.Size is the pointer width of the running process: 8 bytes for a 64-bit
                  // process, 4 for a 32-bit one. A 32-bit process on a 64-bit OS therefore reports
                  // 32.
                  if (IntPtr.Size == 8)
                  {
                      return 64;
                  }
                  else
                  {
                      return 32;
                  }
              }
        }
        #endregion
        /// <summary>
        /// 在build.txt允许分支环境下，执行分支
        /// </summary>
        /// <param name="action"></param>
        public void BranchSwichAction(Action action)
        {
            //若build文件不存，默认可以进行切换
            bool isRun = true;
            // The relative path is resolved against the process's current working directory, not
            // the application folder.
            if (File.Exists("build.txt"))
            {
                // The file must contain exactly "1", with no trimming. A "1" followed by a newline
                // or spaces disables the action, as does any other text.
                isRun = File.ReadAllText("build.txt") == "1";
            }
            // A null action throws NullReferenceException whenever switching is allowed.
            if (isRun)
                action();
        }
        #region 构建配置
        /// <summary>
        /// 构建分支类型
        /// </summary>
        /// <returns></returns>
        private static string GetBuild_Env()
        {
            // Returning _release here would change ReleaseAction, DebugAction and GetEnvConstant
            // together.
            return _debug;
        }
        /// <summary>
        /// 设置环境类型
        /// </summary>
        private static ProductType GetBuild_ProductType()
        {
           
            // Fixed at build time. Teacher also determines which resource set the constructor
            // registers.
            return ProductType.teacher;
        }
        /// <summary>
        /// 设置分支类型
        /// </summary>
        /// <returns></returns>
        private static BranchType GetBuild_BranchType()
        {
            // The result is common when the file is absent, has no non-empty child, or fails
            // before the first successful parse.
            BranchType branchtype = BranchType.common;
            try
            {
                // Built from the application base directory, so unlike build.txt it does not
                // depend on the working directory.
                string strFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\config\\versiontype.config";
                if (File.Exists(strFilePath))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(strFilePath);
                    // Each non-empty child of the root is parsed and overwrites the value before
                    // it, so the last valid child wins. Example:
                    // <cfg><a>belrotro</a><b>zaldara</b></cfg> yields zaldara.
                    foreach (XmlNode node in document.DocumentElement.ChildNodes)
                    {
                        if (string.IsNullOrEmpty(node.InnerXml))
                            continue;
                         // Enum.Parse is case-sensitive and takes InnerXml as it stands, so nested
                         // markup or an unknown name throws. The empty catch then keeps whatever
                         // value the earlier nodes set.
                         branchtype=(BranchType)Enum.Parse(typeof(BranchType), node.InnerXml);
                    }
                }

            }
            catch
            {
            }
          return branchtype;
        }

        #endregion
        #region 配置
        /// <summary>
        /// 在产品环境下运行行为
        /// </summary>
        /// <param name="action">行为委托定义</param>
        public void ProductAction(Func<ProductType, bool> predicate,Action action)
        {
            // The predicate receives the fixed product type; a null predicate, or a null action
            // when the predicate is true, throws.
            if (predicate(ProductType))
            {
                action();
            }
        }
        /// <summary>
        /// 在分支下运行行为
        /// </summary>
        /// <param name="action">行为委托定义</param>
        public void BranchAction(Func<BranchType, bool> predicate, Action action)
        {
            // The predicate receives the branch read from versiontype.config; a null predicate, or
            // a null action when the predicate is true, throws.
            if (predicate(BranchType))
            {
                action();
            }
        }
        #endregion
        #region 资源类
        /// <summary>
        /// 注册项目资源类型
        /// </summary>
        private void RegisterResouceClass_Product()
        {
            // Teacher and localteachs share the teacher resource set; every other product type
            // gets the student set.
            if (ProductType == ProductType.teacher|| ProductType == ProductType.localteachs)
            {
                // The base key has no suffix and is the fallback for CreateProductClass, so
                // without it any branch lacking its own entry fails to resolve. Each lambda
                // ignores its argument array and returns a new instance on every call.
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT, a => new ProductRes_t_common());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_common2x", a => new ProductRes_t_common2x());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_belrotro", a => new ProductRes_t_belrotro());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_alvorioselftest", a => new ProductRes_t_alvorioselftest());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_alvorioteachtest", a => new ProductRes_t_alvorioteachtest());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_selbevex", a => new ProductRes_t_selbevex());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_zaldara", a => new ProductRes_t_zaldara());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_peldara", a => new ProductRes_t_peldara());
            }
            else
            {
                // Student set. Branches with no entry here, such as zaldara or peldara, resolve to
                // ProductRes_s_common.
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT, a => new ProductRes_s_common());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_common4x", a => new ProductRes_s_common4x());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_caldario", a => new ProductRes_s_caldario());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_belrotro", a => new ProductRes_s_belrotro());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_cysavel", a => new Define.res.resclass.ProductRes_s_cysavel());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_alvorioselftest", a => new ProductRes_s_alvorioselftest());
                RegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_alvorioteachtest", a => new ProductRes_s_alvorioteachtest());

            }
        }
        /// <summary>
        /// 注动项目资源类型
        /// </summary>
        public void UnRegisterResouceClass()
        {
            // Keys the active set never registered, such as "_caldario" under the teacher set,
            // pass through the removal as no-ops.
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT);
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_belrotro");
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_alvorioteachtest");
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_alvorioselftest");
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_selbevex");
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_zaldara");
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_peldara");
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_caldario");
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_common4x");
            UnRegisterBranchClassCreateAction(PRODUCTRESCONSTANT + "_cysavel");
        }
       /// <summary>
        /// 获取项目资源接口引用
        /// </summary>
        public IProductRes Resource { get; private set; }
 

        #endregion
        private string GetVersion()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // Uses the folder of the assembly that contains this class, whereas the branch
                // config is read from the application base directory.
                string softPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string openPath = softPath + "\\updateconfig\\update.xml";
                if (!File.Exists(openPath))
                {
                    return "";
                }
                doc.Load(openPath);
                // SelectSingleNode("version") matches only a direct child of the root element.
                return doc.DocumentElement.SelectSingleNode("version").InnerText;
            }
            catch (Exception)
            {
                return "";
            }

        }
    }

}
