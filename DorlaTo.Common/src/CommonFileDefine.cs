using System;
using System.IO;

namespace DorlaTo.Common
{
    /// <summary>
    /// 程序目录下的文件和文件夹
    /// </summary>
    public static class CommonFileDefine
    {
        /// <summary>
        /// 学科工具的实验目录（各实验类型及其文件）
        /// </summary>
        public static readonly string EmulateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "emulate.xml");

        /// <summary>
        /// 数学图形模型文件夹
        /// </summary>
        public static readonly string MathImageModel = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tool", "emulate", "math");

        /// <summary>
        /// 物理实验动画文件夹
        /// </summary>
        public static readonly string PhysicalAnimal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tool", "emulate", "physical");

        /// <summary>
        /// 化学实验动画文件夹
        /// </summary>
        public static readonly string ChemicalAnimal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tool", "emulate", "chemical");
    }
}
