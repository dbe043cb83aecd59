/*
 * Turns arrays of line names into AdvancedTransferLines records. One overload keeps every
 * non-empty name. The other keeps only the lines flagged for advanced transfer in a module's
 * deployment settings. For that, it loads the module's deployment from the directory server and
 * casts it by its page type to reach the line group settings. The flag at position i in those
 * settings decides whether name i is kept.
 */
using System.Collections.Generic;
using System.Linq;
using CommandCenter.API.Definition.System;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using DirectoryServer.ProjectManagement.Module.Pronto;
using DirectoryServer.ProjectManagement.Module.System;

namespace CommandCenter.WebAPI.Converters
{
    public class AdvancedTransferLinesConverter : DataTableConverter
    {
        public static IEnumerable<AdvancedTransferLines> Convert(string[] result)
        {
            // Ids are consecutive over the non-empty names only and are assigned lazily as the
            // query is enumerated, so { "a", "", "b" } yields a:0 and b:1.
            int id = 0;
            return result.Where(s => !string.IsNullOrEmpty(s)).Select(s => new AdvancedTransferLines
            {
                Id = id++,
                Name = s
            });
        }

        /// <summary>
        /// Unlike the first overload, Id here is the name's position in the input array, so { "a",
        /// "", "b" } could yield a:0 and b:2.
        /// </summary>
        public static IEnumerable<AdvancedTransferLines> Convert(string[] result, DirectoryServerClient dsc, int moduleId = 0)
        {
            var psg = new SystemProjectGroup(dsc);
            var item = dsc.GetItem((uint)moduleId);
            // The kind of the directory item found for moduleId selects which deployment type is
            // loaded.
            var deployment = ProjectDeploymentFactory.LoadProjectDeployment(psg, item.GetKind(0), (uint)moduleId);
            LineGroupSettings lineGroup = null;
            // Only the listed page types carry a line group; for 5, 6 and any unlisted value
            // lineGroup stays null and the method returns an empty list.
            switch (deployment.PageType)
            {
                case 1:
                    lineGroup = ((Predictive)deployment).DeploymentSettings.LineGroup;
                    break;
                case 2:
                    lineGroup = ((NonPredictive)deployment).DeploymentSettings.LineGroup;
                    break;
                case 7:
                    lineGroup = ((Blend)deployment).DeploymentSettings.LineGroup;
                    break;
                case 3:
                    lineGroup = ((Preview)deployment).DeploymentSettings.LineGroup;
                    break;
                case 15:
                    lineGroup = ((Manual)deployment).DeploymentSettings.LineGroup;
                    break;
                case 14:
                    lineGroup = ((Hybrid)deployment).DeploymentSettings.LineGroup;
                    break;
                case 4:
                    lineGroup = ((Expert)deployment).DeploymentSettings.LineGroup;
                    break;
                case 5:
                case 6: break;
            }

            var list = new List<AdvancedTransferLines>();

            for (int i = 0; i < result.Length; i++)
            {
                // Name i is kept only if it is non-empty and the i-th advanced value prints as
                // "1"; with values { "1", "0" } and names { "L1", "L2", "L3" } only L1 (Id 0)
                // survives.
                if (lineGroup == null ||
                    string.IsNullOrEmpty(result[i]) ||
                    ((lineGroup.Advanced == null || lineGroup.Advanced.Values.Count <= i ||
                      lineGroup.Advanced.Values.GetByIndex(i).ToString() != "1")))
                {
                    continue;
                }

                list.Add(new AdvancedTransferLines { Id = i, Name = result[i] });
            }
            return list;
        }
    }
}
