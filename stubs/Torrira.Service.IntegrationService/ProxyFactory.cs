// Stand-in for the integration service proxies (the integration service and MarketSight are servers not in the
// repo): the MarketSight proxy keeps each company's datasets in memory, one dataset a project, with the file
// last sent and the ids of the respondents extracted into it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Service.IntegrationService.Proxies
{
    public enum ProxyType
    {
        MarketSight
    }

    public static class ProxyFactory
    {
        private static readonly Dictionary<string, MarketSightProxy> proxies = new Dictionary<string, MarketSightProxy>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// The proxy of the company; only MarketSight stands here.
        /// </summary>
        public static MarketSightProxy Create(ProxyType _type, string _companyName)
        {
            if (_type != ProxyType.MarketSight)
            {
                throw new NotSupportedException("No integration service proxy of type " + _type + ".");
            }
            lock (proxies)
            {
                MarketSightProxy proxy;
                if (!proxies.TryGetValue(_companyName ?? string.Empty, out proxy))
                {
                    proxy = new MarketSightProxy();
                    proxies[_companyName ?? string.Empty] = proxy;
                }
                return proxy;
            }
        }
    }

    public class MarketSightProxy
    {
        private class Dataset
        {
            public int Id;
            public byte[] File;
            public readonly HashSet<int> Respondents = new HashSet<int>();
        }

        private readonly Dictionary<int, Dataset> datasetsByProject = new Dictionary<int, Dataset>();

        /// <summary>
        /// The respondents already extracted into the project's dataset; none when it has no dataset.
        /// </summary>
        public IEnumerable<int> GetMarketSightDataSetRespondents(int _projectId)
        {
            lock (datasetsByProject)
            {
                Dataset dataset;
                return datasetsByProject.TryGetValue(_projectId, out dataset) ? dataset.Respondents.ToList() : new List<int>();
            }
        }

        /// <summary>
        /// Sends the project's .sav file to its dataset, made on the first call; gives the dataset id.
        /// </summary>
        public int UpdateMarkeSightDataSet(int _projectId, string _projectName, string _surveyPath, string _surveyName, byte[] _file, Enum _extractionType)
        {
            lock (datasetsByProject)
            {
                Dataset dataset;
                if (!datasetsByProject.TryGetValue(_projectId, out dataset))
                {
                    dataset = new Dataset { Id = datasetsByProject.Count + 1 };
                    datasetsByProject[_projectId] = dataset;
                }
                dataset.File = _file;
                return dataset.Id;
            }
        }

        public void AddDatasetExtractionRespondents(int _datasetId, IEnumerable<int> _respondentIds)
        {
            lock (datasetsByProject)
            {
                Dataset dataset = datasetsByProject.Values.FirstOrDefault(item => item.Id == _datasetId);
                if (dataset == null)
                {
                    throw new ArgumentException("No MarketSight dataset " + _datasetId + ".");
                }
                dataset.Respondents.UnionWith(_respondentIds);
            }
        }
    }
}
