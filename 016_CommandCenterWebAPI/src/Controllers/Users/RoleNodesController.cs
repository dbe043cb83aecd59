/*
 * Returns one level of the USM tree from USMHierarchy as API Node objects, selected by the parent
 * node's name and value and resolved in the caller's directory context and language. Top-level
 * children are filtered by object type and flagged with Root and HasChildren. Any children already
 * attached to them are converted recursively by ConvertNodeChildren.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Converters.Users;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using DirectoryServer;
using Torrira.USM.ApplicationHierarchy;
using Torrira.USM.Business;
using System;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class RoleNodesController : BaseApiController
    {
        /// <summary>
        /// Gets the children of a node from the role USM tree
        /// </summary>
        /// <param name="roleId">Id</param>
        /// <param name="name">name of the parent node</param>
        /// <param name="value">value of the parent node</param>
        /// <returns>Children nodes</returns>
        [HttpResponseContentType(typeof(UserPermissions))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeFeature("CAN_USE_USM")]
        public HttpResponseMessage Get(int roleId, string name, string value)
        {
            IEnumerable<Node> nodes = Enumerable.Empty<Node>();

            // The hashtable gives the hierarchy lookup the caller's directory context id and
            // language.
            var values = new Hashtable { { "ContextId", CurrentIdentity.DSContextId }, { "Language", CurrentIdentity.Language } };
            var children = USMHierarchy.GetChildren(productName, name, value, 1, values);

            if (children != null)
            {
                // Root is set to the same value for every returned node: true when the parent name
                // is CONTEXT in any letter case, such as "context" or "Context".
                var root = name.Equals("CONTEXT", StringComparison.CurrentCultureIgnoreCase);
                // The query is lazy, so filtering and conversion run when the response is
                // serialized. The two excluded object types are dropped only at this top level,
                // not from nested children.
                nodes =
                    children
                    .Cast<USM_TreeNode>()
                    .Where(node => node.ObjectType != "CC_QUESTIONNAIRE_LIBRARY" && node.ObjectType != "CCW_FEATURES")
                    .Select(node => new Node
                    {
                        Id = node.ObjectKey,
                        Name = node.DisplayName,
                        TypeName = node.ObjectType,
                        Root = root,
                        HasChildren = node.HasChildren,
                        Children = node.Children == null ? Enumerable.Empty<Node>() : ConvertNodeChildren(node),
                    });
            }

            return Request.CreateResponse(HttpStatusCode.OK, nodes);
        }

        /// <summary>
        /// Fills node.Children one level per call and recurses only into children whose HasChildren
        /// is set, so one call loads the whole subtree below the node.
        /// </summary>
        private void GetChildrenForNode(USM_TreeNode node)
        {
            var values = new Hashtable { { "ContextId", CurrentIdentity.DSContextId }, { "Language", CurrentIdentity.Language } };
            node.Children = USMHierarchy.GetChildren(productName, node.ObjectType, node.ObjectKey, 1, values);
            foreach (var child in node.Children.Where(x => x.HasChildren))
            {
                GetChildrenForNode(child);
            }
        }

        /// <summary>
        /// Nested nodes get only Id, Name, TypeName and Children; Root and HasChildren keep their
        /// defaults. Recursion stops at any node whose Children is null.
        /// </summary>
        private IEnumerable<Node> ConvertNodeChildren(USM_TreeNode child)
        {
            return child.Children
                    .Cast<USM_TreeNode>()
                    .Select(node => new Node
                    {
                        Id = node.ObjectKey,
                        Name = node.DisplayName,
                        TypeName = node.ObjectType,
                        Children = node.Children == null ? Enumerable.Empty<Node>() : ConvertNodeChildren(node)
                    });
        }
    }
}
