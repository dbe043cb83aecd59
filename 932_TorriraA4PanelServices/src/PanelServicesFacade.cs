/*
 * Builds and caches the panel and panelist services, each wired to its own repository created from
 * the stored connection string. Every property creates its service on first access and returns
 * that same instance on later accesses, so a facade hands out one service of each kind. The
 * constructor values (connection string, security, licence and task facades, and user id) are kept
 * in fields and passed into each repository or service when it is built. The panelist import
 * service is assembled from four other properties, which creates those services first if they do
 * not exist yet.
 */
using Torrira.A4Panel.Data.Repository;
using Torrira.A4Panel.Core.Interfaces;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Evsano.Data.Facades.Licensing;

namespace Torrira.A4Panel.Services
{
    public class PanelServicesFacade
    {
        /// <summary>
        /// Shared by every repository the properties create; it is set only in the constructors, so
        /// it is fixed for the facade's lifetime.
        /// </summary>
        string connectionString;
        ISecurityFacade security;
        ILicenseFacade licence;
        TaskFacade task;
        /// <summary>
        /// Passed to most repositories; the custom export, panelist filter and panelist history
        /// repositories are built without it.
        /// </summary>
        int userId;

        PanelService panelService;
        PanelSampleService panelSampleService;
        PanelGroupService panelGroupService;
        PanelEmailService panelEmailService;
        PanelCustomExportService panelCustomExportService;
        PanelAttributeService panelAttributeService;

        PanelistService panelistService;
        PanelistPointService panelistPointService;
        PanelistGroupService panelistGroupService;
        PanelistFilterService panelistFilterService;
        PanelistAttributeService panelistAttributeService;
        /// <summary>
        /// Held as the interface type, unlike the other service fields, and the PanelistHistory
        /// property returns it the same way.
        /// </summary>
        IPanelistHistoryService panelistHistoryService;
        PanelistImportService panelistImportService;
        PanelistExportService panelistExportService;


        /// <summary>
        /// All five values are stored without checks, and none is used until a property is first
        /// read.
        /// </summary>
        public PanelServicesFacade(string connectionString, ISecurityFacade sec, ILicenseFacade lic, TaskFacade task, int userId)
        {
            this.connectionString = connectionString;
            this.security = sec;
            this.licence = lic;
            this.task = task;
            this.userId = userId;
        }

        /// <summary>
        /// With this constructor, security, licence and task stay null and userId stays 0. Those
        /// are the values the services and repositories built later receive.
        /// </summary>
        public PanelServicesFacade(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public PanelService Panel
        {
            get
            {
                // The first access builds the repository and the service. Later accesses skip this
                // block and return the cached service, so the repository is created once per
                // facade.
                if (this.panelService == null)
                {
                    PanelRepository repository = new PanelRepository(connectionString, userId);

                    this.panelService = new PanelService(repository,security,licence, task);
                }
                return this.panelService;
            }
        }

        public PanelSampleService PanelSample
        {
            get
            {
                if (this.panelSampleService == null)
                {
                    PanelSampleRepository repository = new PanelSampleRepository(connectionString, userId);

                    // Only the task facade is passed here, not security or licence.
                    this.panelSampleService = new PanelSampleService(repository, this.task);
                }
                return this.panelSampleService;
            }
        }

        public PanelGroupService PanelGroup
        {
            get
            {
                if (this.panelGroupService == null)
                {
                    PanelGroupRepository repository = new PanelGroupRepository(connectionString, userId);

                    this.panelGroupService = new PanelGroupService(repository);
                }
                return this.panelGroupService;
            }
        }

        public PanelEmailService PanelEmail
        {
            get
            {
                if (this.panelEmailService == null)
                {
                    PanelEmailRepository repository = new PanelEmailRepository(connectionString, userId);

                    this.panelEmailService = new PanelEmailService(repository);
                }
                return this.panelEmailService;
            }
        }

        public PanelCustomExportService PanelCustomExport
        {
            get
            {
                if (this.panelCustomExportService == null)
                {
                    PanelCustomExportRepository repo = new PanelCustomExportRepository(connectionString);

                    this.panelCustomExportService = new PanelCustomExportService(repo);
                }
                return this.panelCustomExportService;
            }
        }

        public PanelAttributeService PanelAttribute
        {
            get
            {
                if (this.panelAttributeService == null)
                {
                    PanelAttributeRepository repository = new PanelAttributeRepository(connectionString, userId);

                    // Receives the same security, licence and task objects as the panel and
                    // panelist services.
                    this.panelAttributeService = new PanelAttributeService(repository,security,licence, task);
                }
                return this.panelAttributeService;
            }
        }


        public PanelistService Panelist
        {
            get
            {
                if (this.panelistService == null)
                {
                    PanelistRepository repository = new PanelistRepository(connectionString, userId);

                    // Panelist shares the security, licence and task objects with Panel and
                    // PanelAttribute. Through PanelistImport it also becomes a dependency of the
                    // import service.
                    this.panelistService = new PanelistService(repository,security,licence, task);
                }
                return this.panelistService;
            }
        }

        public PanelistPointService PanelistPoint
        {
            get
            {
                if (this.panelistPointService == null)
                {
                    PanelistPointRepository repository = new PanelistPointRepository(connectionString, userId);

                    this.panelistPointService = new PanelistPointService(repository);
                }
                return this.panelistPointService;
            }
        }

        public PanelistGroupService PanelistGroup
        {
            get
            {
                if (this.panelistGroupService == null)
                {
                    PanelistGroupRepository repository = new PanelistGroupRepository(connectionString, userId);

                    this.panelistGroupService = new PanelistGroupService(repository);
                }
                return this.panelistGroupService;
            }
        }

        public PanelistFilterService PanelistFilter
        {
            get
            {
                if (this.panelistFilterService == null)
                {
                    PanelistFilterRepository repository = new PanelistFilterRepository(connectionString);

                    this.panelistFilterService = new PanelistFilterService(repository);
                }
                return this.panelistFilterService;
            }
        }

        public PanelistAttributeService PanelistAttribute
        {
            get
            {
                if (this.panelistAttributeService == null)
                {
                    PanelistAttributeRepository repository = new PanelistAttributeRepository(connectionString, userId);

                    this.panelistAttributeService = new PanelistAttributeService(repository);
                }
                return this.panelistAttributeService;
            }
        }

        public IPanelistHistoryService PanelistHistory
        {
            get
            {
                if (this.panelistHistoryService == null)
                {
                    // Built from the connection string alone, like the custom export and panelist
                    // filter repositories.
                    var repository = new PanelistHistoryRepository(connectionString);

                    this.panelistHistoryService = new PanelistHistoryService(repository);
                }
                return this.panelistHistoryService;
            }
        }

        public PanelistImportService PanelistImport
        { 
            get
            {
                if (this.panelistImportService == null)
                {
                    PanelistImportRepository repository = new PanelistImportRepository(connectionString, userId);
                    
                    // Reading Panel, Panelist, PanelAttribute and PanelistAttribute here goes
                    // through their getters. The import service therefore shares the cached
                    // instances with any other caller of this facade, and creating it first also
                    // creates those four services.
                    this.panelistImportService = new PanelistImportService(Panel, Panelist, repository, PanelAttribute,PanelistAttribute, licence);
                }
                return this.panelistImportService;
            }
        }

        public PanelistExportService PanelistExport
        {
            get
            {
                if (this.panelistExportService == null)
                {
                    var repository = new PanelistExportRepository(connectionString, userId);

                    // Built only when PanelistExport is first read; the export service it wraps
                    // takes the repository alone.
                    this.panelistExportService = new PanelistExportService(repository);
                }
                return this.panelistExportService;
            }
        }
    }
}
