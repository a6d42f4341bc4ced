/*
 * Lists drag content kinds with explicit values, from animation through subject-specific math,
 * physics, chemistry and Chinese kinds to a final Default.
 */
using System.Windows.Forms;

using System.Security.Cryptography;
using DorlaTo.Common;

namespace DorlaTo.LearningTools.ToolModel
{
    public enum DragAct
    {
        /// <summary>
        /// 动画
        /// </summary>
        annimal = 0,
       
        MathSymoblic = 1,

        Mathformula = 2,

        MathImage = 3,

        Mathgeometrical = 4,

        Physicsmapping =5,

        Physicslaboratory =6,

        PhysicalModel=7,

        Chemicalmapping = 8,

        Chemicallaboratory = 9,

        ChineseSubject = 10,

        Sharp=11,

        Default=12
    }
}
