/*
 * Saves a self-test result from a JSON string whose first argument names a base directory and
 * whose second holds the record; the records directory is created if missing, then the record file
 * is written fresh or handed to UpdateRecord. Failures are logged, not thrown.
 */
using DorlaTo.ICore.Bus;
using System;
using System.IO;
using System.Text;
using DorlaTo.Common.FileHelper;
using log4net;

namespace DorlaTo.ModelService.Service
{
    public partial class HomeworkService :  IHomeworkBus, IDisposable
    {
        public void SaveSelfTestResult(string jsonString)
        {
            try
            {
                var obj = serialObj(jsonString);
                var filePath = Path.Combine(obj.arguments[0].ToString(), historyRecords);
                var filePathRecords = Path.Combine(filePath, hrecourdfile);

                //如果目录不存在则创建
                if(!FileHelper.IsDirExist(filePath))
                {
                    FileHelper.ClearOrCreatePath(filePath);
                }


                // SaveRecord runs only when the file is missing, because it overwrites whatever is
                // there.
                if (!FileHelper.IsFileExist(filePathRecords))
                {
                    SaveRecord(filePathRecords, obj.arguments[1]);
                }
                else
                {
                    UpdateRecord(filePathRecords, obj.arguments[1]);
                }

            }
            catch (Exception e)
            {
                _logger.Error("保存习题集自测记录出现错误！", e);
            }
        }

        private void SaveRecord(string recordFile, dynamic obj)
        {
            var resultString = obj.ToString();
            // Passing false truncates any existing content, and the text is written as UTF-8.
            using (StreamWriter outfile = new StreamWriter(recordFile, false, Encoding.UTF8))
            {
                outfile.Write(resultString);
                outfile.Close();
            }
        }
    }
}
