/*
 * Runs as a hosted background loop that periodically pulls modules, projects and folders from the
 * command-center service and builds them into a tree of folder, project and module nodes. Each
 * pass replaces the contents of the shared nodes cache with that tree. StartAsync sets the client
 * working context before the base class starts ExecuteAsync, so every fetch runs under that
 * context. Each cycle rebuilds the tree from scratch through the recursive CreateFolderNode, which
 * drops branches that end up with no live modules. A failed cycle is logged, and the loop waits
 * the configured refresh interval before trying again.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model;
using Torrira.Telephony.Dashboard.Core.Model.API;

namespace Torrira.Telephony.Dashboard.Services;

public class CommandCenterSynchronizer : BackgroundService
{
    private readonly ILogger logger;
    private DashboardOptions options;
    private ICommandCenterService service;
    private INodesCache nodesCache;

    public CommandCenterSynchronizer(
        ILogger<CommandCenterSynchronizer> logger,
        IOptions<DashboardOptions> options,
        ICommandCenterService service,
        INodesCache nodesCache)
    {
        this.logger = logger;
        this.options = options.Value;
        this.service = service;
        this.nodesCache = nodesCache;
    }

    /// <summary>
    /// SetClientWorkingContext is awaited before base.StartAsync so the first ExecuteAsync cycle
    /// cannot fetch before the context is in place. If that call throws, base.StartAsync is never
    /// reached and the background loop does not start.
    /// </summary>
    public override async Task StartAsync(CancellationToken cancellationToken)
    {
        logger.LogDebug("Starting nodes updater");

        await service.SetClientWorkingContext(this.options.Context);

        await base.StartAsync(cancellationToken);
    }

    public override async Task StopAsync(CancellationToken cancellationToken)
    {
        logger.LogDebug("Stopping nodes updater");

        await base.StopAsync(cancellationToken);
    }

    /// <summary>
    /// Loops until cancellation, and each pass is one full refresh followed by a wait of
    /// NodesRefreshRateSeconds. Because the delay takes the token, a stop request during the wait
    /// throws OperationCanceledException out of Task.Delay and ends the method instead of waiting
    /// out the interval.
    /// </summary>
    protected override async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                // All three fetches start before any await, so they run concurrently. Each timing
                // logged below covers only the extra wait at its own await, not the full duration
                // of that call.
                var modulesTask = this.service.GetModules();
                var projectsTask = this.service.GetProjects();
                var foldersTask = this.service.GetFolders();

                logger.LogInformation("ExecuteAsync> Starting the ExecuteAsync");
                DateTime executionStartTime = DateTime.Now;

                var modules = await modulesTask;
                logger.LogInformation($"ExecuteAsync- await modulesTask count={modules.Count()} completed in {(uint)(DateTime.Now - executionStartTime).TotalMilliseconds} ms");
                executionStartTime = DateTime.Now;

                logger.LogInformation($"ExecuteAsync- modulesCache.Update completed in {(uint)(DateTime.Now - executionStartTime).TotalMilliseconds} ms");
                executionStartTime = DateTime.Now;

                var projects = await projectsTask;
                logger.LogInformation($"ExecuteAsync- projectsTask completed in {(uint)(DateTime.Now - executionStartTime).TotalMilliseconds} ms");
                executionStartTime = DateTime.Now;

                var folders = await foldersTask;
                logger.LogInformation($"ExecuteAsync- foldersTask completed in {(uint)(DateTime.Now - executionStartTime).TotalMilliseconds} ms");
                executionStartTime = DateTime.Now;

                var nodes = new List<Node>();

                // Only folders with ParentId 0 are roots, and every other folder is reached by
                // recursion from its parent. A folder whose parent chain never reaches a root does
                // not appear in the tree.
                foreach (var folder in folders.Where(f => f.ParentId == 0))
                {
                    var folderNode = await CreateFolderNode(folder, folders, projects, modules);
                    if (folderNode != null)
                    {
                        nodes.Add(folderNode);
                    }
                }

                logger.LogInformation($"ExecuteAsync- Recursive CreateFolderNode completed in {(uint)(DateTime.Now - executionStartTime).TotalMilliseconds} ms");
                executionStartTime = DateTime.Now;

                // The whole tree from this pass goes to the cache in one call. If any fetch or
                // build step threw, this line is skipped and the cache is not updated in this
                // pass.
                this.nodesCache.Update(nodes);

                logger.LogInformation($"ExecuteAsync- nodesCache.Update completed in {(uint)(DateTime.Now - executionStartTime).TotalMilliseconds} ms");
            }
            catch (Exception ex)
            {
                // Catching every exception keeps one failed refresh from ending the background
                // service, and the next attempt comes after the normal delay.
                logger.LogError(ex, "Error updating nodes cache");
            }
            await Task.Delay(TimeSpan.FromSeconds(this.options.NodesRefreshRateSeconds), cancellationToken);
        }
    }

    /// <summary>
    /// Builds one folder node depth-first: child folders first, then the projects in this folder,
    /// each carrying its non-stopped modules as module nodes. Returns null when the folder ends up
    /// with no children, so empty branches vanish bottom-up. For example, a subfolder holding one
    /// project whose modules are all Stopped yields null, and a parent with nothing else yields
    /// null too. Each level scans the full folders, projects and modules lists.
    /// </summary>
    private async Task<Node> CreateFolderNode(Folder folder, IEnumerable<Folder> folders, IEnumerable<Project> projects, IEnumerable<ApiModule> modules)
    {
        var folderNode = new Node
        {
            Id = folder.Id,
            Name = folder.Name,
            Type = Core.Enums.NodeType.Folder
        };

        var subFolders = folders.Where(p => p.ParentId == folder.Id);
        foreach (var subFolder in subFolders)
        {
            var subNode = await CreateFolderNode(subFolder, folders, projects, modules);
            if (subNode != null)
            {
                folderNode.Children.Add(subNode);
            }
        }

        foreach (var project in projects.Where(p => p.FolderId == folder.Id))
        {
            // Stopped (closed) modules are left out; a project with no remaining modules is not added.
            var consoleNodes = modules.Where(m => m.ParentId == project.Id).Where(m => m.Status != Core.Enums.ProjectState.Stopped).Select(m => new Node
            {
                Id = m.Id,
                Name = m.Name,
                Type = Core.Enums.NodeType.Module,
            });

            // consoleNodes is a deferred query, so Count() here and ToList() below each run the
            // module filter once.
            if (consoleNodes.Count() > 0)
            {
                var projectNode = new Node
                {
                    Id = project.Id,
                    Name = project.Name,
                    Type = Core.Enums.NodeType.Project,
                    Children = consoleNodes.ToList()
                };
                folderNode.Children.Add(projectNode);
            }

        }

        return folderNode.Children.Count > 0
            ? folderNode
            : null;
    }
}
