using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Objects;
using System.Data.Metadata.Edm;
using System.Data.Mapping;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using Evsano.Model;
using Evsano.Framework;
using Lorvelin.Model.ResponseModel;
using System.Data.SqlClient;
using System.Data.EntityClient;
using System.Runtime.Serialization.Json;
//Response Database
namespace Evsano.Model.Response
{
    /// <summary>
    /// Unit of work over the six Response_* entity sets, which can point the store model's non-dbo
    /// tables at a schema chosen per instance.
    /// </summary>
    public class EFUnitOfWork : Evsano.Model.EFUnitOfWork, IUnitOfWork
    {
        /// <summary>
        /// Replacement schema name written into the store metadata by GetEntityConnection; it stays
        /// null when the single-argument constructor is used.
        /// </summary>
        private string schema = null;
        private IRepository _response_Historics;
        private IRepository _response_Respondents;
        private IRepository _response_Responses;
        private IRepository _response_Quotas;
        private IRepository _response_EmailInvitations;
        private IRepository _response_EmailInvitationHistories;

        /// <summary>
        /// Stores the schema and connection string on this instance before building the
        /// repositories; GetEntityConnection reads both later, when CreateContext builds a context.
        /// </summary>
        public EFUnitOfWork(string connectionString, string schema)
        {
            this.schema = schema;
            base.connectionString = connectionString;
            CreateRepositories();
        }
        protected override ObjectContext CreateContext()
        {
            // Each context gets its own EntityConnection built from freshly rewritten metadata, so
            // the instance's schema applies to every context it creates.
            EntityConnection ec = GetEntityConnection();
            ResponseContext cc = new ResponseContext(ec);

            return cc;
        }
        private EntityConnection GetEntityConnection()
        {
            Assembly currentAssembly = Assembly.GetAssembly(GetType());

            XmlDocument xmldoc = new XmlDocument();
            // The embedded SSDL is loaded into a mutable XmlDocument rather than read as a stream,
            // so its Schema attributes can be edited before the workspace reads it.
            xmldoc.Load(currentAssembly.GetManifestResourceStream("Response.ResponseModel.ssdl"));

            // Setup for different schema's
            foreach (XmlNode child_entityContainer in (from entityContainer in xmldoc.DocumentElement.ChildNodes.Cast<XmlNode>()
                                            from entitySet in entityContainer.Cast<XmlNode>()
                                            where entityContainer.Name == "EntityContainer" && entitySet.Name == "EntitySet"
                                            select entitySet))
            {
                // The query yields the EntitySet children of the root's EntityContainer elements;
                // the cast guards against non-element nodes.
                XmlElement child = child_entityContainer as XmlElement;
                if (child != null)
                {
                    // Sets that map to dbo keep it and all others move to the given schema; for
                    // example, Schema="Survey" with schema "tenant1" becomes "tenant1".
                    if (child.GetAttributeNode("Schema").Value != "dbo")
                        child.GetAttributeNode("Schema").Value = schema;
                }
            }

            // The store reader reads the edited in-memory document through its navigator, not the
            // original resource, so the schema rewrite reaches the workspace; the readers are
            // disposed after CreateWorkspace has built its item collections.
            using (XmlTextReader conceptualReader = new XmlTextReader(currentAssembly.GetManifestResourceStream("Response.ResponseModel.csdl")))
            using (XmlReader storageReader = xmldoc.CreateNavigator().ReadSubtree())
            using (XmlTextReader mappingReader = new XmlTextReader(currentAssembly.GetManifestResourceStream("Response.ResponseModel.msl")))
            {
                var workspace = CreateWorkspace(
                    conceptualReader: conceptualReader,
                    storageReader: storageReader,
                    mappingReader: mappingReader);

                // The SqlConnection is created but not opened here; the returned EntityConnection
                // pairs it with the custom workspace.
                return new EntityConnection(
                    workspace,
                    new SqlConnection(connectionString));
            }
        }

        /// <summary>
        /// Builds metadata from the three readers; the mapping collection needs the conceptual and
        /// store collections as inputs, so they are created first.
        /// </summary>
        private static MetadataWorkspace CreateWorkspace(XmlReader conceptualReader, XmlReader storageReader, XmlReader mappingReader)
        {
            var workspace = new MetadataWorkspace();

            EdmItemCollection edmItemCollection = new EdmItemCollection(new[] {
                conceptualReader
            });
            StoreItemCollection storeItemCollection = new StoreItemCollection(new[] {
                storageReader
            });
            StorageMappingItemCollection mappingItemCollection = new StorageMappingItemCollection(
                edmItemCollection,
                storeItemCollection,
                new[] {
                    mappingReader
                });

            // All three collections are registered so the EntityConnection can resolve conceptual,
            // store and mapping items from this one workspace.
            workspace.RegisterItemCollection(edmItemCollection);
            workspace.RegisterItemCollection(storeItemCollection);
            workspace.RegisterItemCollection(mappingItemCollection);

            return workspace;
        }

        /// <summary>
        /// Unlike the two-argument constructor, this one sets no schema and does not call
        /// CreateRepositories itself.
        /// </summary>
        public EFUnitOfWork(string connectionString)
            : base(connectionString)
        {

        }
        protected override void CreateRepositories()
        {
            // Replaces any earlier dictionary; capacity 6 matches the six CreateRepository calls
            // below.
            repositories = new Dictionary<Type, IRepository>(6);
            // Repositories are kept as untyped IRepository fields, and the typed properties below
            // cast them back.
            _response_Historics = this.CreateRepository<Response_Historic>();
            _response_Respondents = this.CreateRepository<Response_Respondent>();
            _response_Responses = this.CreateRepository<Response_Response>();
            _response_Quotas = this.CreateRepository<Response_Quota>();
            _response_EmailInvitations = this.CreateRepository<Response_EmailInvitation>();
            _response_EmailInvitationHistories = this.CreateRepository<Response_EmailInvitationHistory>();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the stored repository does not implement
        /// IRepository&lt;Response_Historic&gt;. The same holds for each property below.
        /// </summary>
        public IRepository<Response_Historic> Response_Historics
        {
            get
            {
                return (IRepository<Response_Historic>)this._response_Historics;
            }
        }
        public IRepository<Response_Respondent> Response_Respondents
        {
            get
            {
                return (IRepository<Response_Respondent>)this._response_Respondents;
            }
        }
        public IRepository<Response_Response> Response_Responses
        {
            get
            {
                return (IRepository<Response_Response>)this._response_Responses;
            }
        }
        public IRepository<Response_Quota> Response_Quotas
        {
            get
            {
                return (IRepository<Response_Quota>)this._response_Quotas;
            }
        }
        public IRepository<Response_EmailInvitation> Response_EmailInvitations
        {
            get
            {
                return (IRepository<Response_EmailInvitation>)this._response_EmailInvitations;
            }
        }
        public IRepository<Response_EmailInvitationHistory> Response_EmailInvitationHistories
        {
            get
            {
                // Returns null if CreateRepositories has not assigned this field, which is the
                // case after the single-argument constructor unless the base class calls
                // CreateRepositories.
                return (IRepository<Response_EmailInvitationHistory>)this._response_EmailInvitationHistories;
            }
        }
    }
}
