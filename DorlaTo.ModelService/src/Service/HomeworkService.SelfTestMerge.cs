/*
 * Merges one self-test record into a units tree, replacing a section's stored result only when the
 * record has fewer errors.
 */
using System;
using System.Net.Sockets;
using DorlaTo.ICore.Bus;
using System.Resources;
using System.Web;

namespace DorlaTo.ModelService.Service
{
    public partial class HomeworkService : IHomeworkBus, IDisposable
    {
        private Tuple<bool, object> composeObj(dynamic units, dynamic record)
        {
            try
            {
                // Ids are compared as strings: record.pId selects the unit and record.id selects
                // the section within it.
                var parentId = record.pId.ToString();
                var sectionId = record.id.ToString();
                dynamic parent = null;
                dynamic section = null;

                foreach (var p in units)
                {
                    if (p.id.ToString() == parentId)
                    {
                        parent = p;
                        break;
                    }
                }

                // If no unit or section matches, the access through the null dynamic throws and
                // the catch returns false.
                foreach (var q in parent.sections)
                {
                    if (q.id.ToString() == sectionId)
                    {
                        section = q;
                        break;
                    }
                }

                // An empty stored errorCount counts as 999, so a record with 3 errors replaces it,
                // while equal counts keep the old result.
                if (Convert.ToInt32(string.IsNullOrEmpty(section.errorCount.ToString()) ? "999" : section.errorCount.ToString()) >
                    Convert.ToInt32(record.errorCount.ToString()))
                {
                    section.errorCount = record.errorCount;
                    section.topicCount = record.topicCount;
                    section.time = record.time;
                    section.answer = record.answer;
                    section.rate = record.rate;
                }
                // units is updated in place and returned on both paths.
                return new Tuple<bool, object>(true, units);
            }
            catch (Exception) { return new Tuple<bool, object>(false, units); }
        }
    }
}
