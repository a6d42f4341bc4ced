/*
 * Builds a path under the application's base directory with Path.Combine; if relativePath is
 * itself absolute, Path.Combine returns it and the base is dropped.
 */
using System;
using System.IO;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Platform.Extensions
{
    /// <summary>
    /// 应用扩展
    /// </summary>
    public static class AppExtension
    {
        /// <summary>
        /// 程序目录下的路径
        /// </summary>
        public static string MapFilePath(this IApp app, string relativePath)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath);
        }
    }
}
