/*
 * Pairs the button the user chose in the update prompt with the check result that led to it.
 */
using System.Windows.Forms;

namespace CheckUpdate.Model
{
    /// <summary>
    /// 用户在升级提示框中的选择
    /// </summary>
    public class UpdateSelect
    {
        public DialogResult select { get; set; }
        public CheckUpdateResult result { get; set; }
    }
}
