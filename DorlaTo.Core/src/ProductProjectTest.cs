/*
 * Exercises the product-branch calls on GlobalVariant.Instance.ProductProject. TestClass registers
 * a common factory and a "_belrotro" factory under one product name, creates an instance by the
 * base name, calls Print on it, then unregisters both. TestStaticMethod and TestMethod pass a base
 * method name and arguments to the branch invoke calls, with a "_belrotro" variant defined beside
 * each base method.
 */
using System;
using global::DorlaTo.Common.Global;
using global::DorlaTo.Define;

namespace DorlaTo.Core
{
    public class ProductProjectTest
    {

        public static void Test()
        {
            TestClass();
        }

        /// <summary>
        /// 资源测试
        /// </summary>
        private static void TestResource()
        { 
            
        }
        /// <summary>
        /// 静态方法测试
        /// </summary>
        private static void TestStaticMethod()
        {
            object arg = "333";
            // The type is passed instead of an instance because Print and its variant are static,
            // and the argument goes in an object array matching the string parameter.
            Console.WriteLine(GlobalVariant.Instance.ProductProject.InvokeStaticBranchMethod(typeof(ProductProjectTest), "Print", new object[] { arg }).ToString());
        }
        private static string Print(string s)
        {
            return "common" + s;
        }
        /// <summary>
        /// Found by name as the base name plus "_belrotro"; the parameter list must match Print or the
        /// variant cannot stand in for it.
        /// </summary>
        private static string Print_belrotro(string s)
        {
            return "belrotro" + s;
        }
        /// <summary>
        /// 方法测试
        /// </summary>
        private static void TestMethod()
        {
            ProductProjectTest test = new ProductProjectTest();
            // An instance is needed because odd is an instance method; with 5 and 4, odd returns 9
            // and odd_belrotro returns 1.
            Console.WriteLine(GlobalVariant.Instance.ProductProject.InvokeBranchMethod(test, "odd", new object[] { 5, 4 }).ToString());
        }
        private int odd(int i, int  j)
        {
            return i + j;
        }
        private int odd_belrotro(int i, int j)
        {
            return i - j;
        }


        private static void TestClass()
        { 
            string productName = "a";
            // The factory ignores its parameter p and returns a new object on each call.
            GlobalVariant.Instance.ProductProject.RegisterBranchClassCreateAction(productName, p =>
            {
                return new CommonProductClass();
            });
            // The branch factory's key is the base name plus "_belrotro", the same suffix the
            // method variants use.
            GlobalVariant.Instance.ProductProject.RegisterBranchClassCreateAction(productName + "_belrotro", p =>
                {
                    return new BelrotroProductClass();
                });
            (GlobalVariant.Instance.ProductProject.CreateProductClass(productName, null) as CommonProductClass).Print("zzz");
            
            // Both keys are removed so the registry is left as it was before the test.
            GlobalVariant.Instance.ProductProject.UnRegisterBranchClassCreateAction(productName);
            GlobalVariant.Instance.ProductProject.UnRegisterBranchClassCreateAction(productName + "_belrotro");
        }
    }

    class CommonProductClass : IProductClass
    {
        public virtual  void Print(string p)
        {
            Console.WriteLine("common：" + p );
        }
    }
    /// <summary>
    /// Print is overridden, so the cast to CommonProductClass in TestClass still calls this version
    /// whenever the factory returns this type.
    /// </summary>
    class BelrotroProductClass : CommonProductClass
    {
        public override void Print(string p)
        {
            Console.WriteLine("belrotro:" + p);
        }
    }
}
