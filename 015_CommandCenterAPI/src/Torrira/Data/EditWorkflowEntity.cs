/*
 * A data-contract form of a workflow for editing, holding its name, its id and the list of its
 * items. It is built either empty or from a WorkflowEntity plus an item list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace Torrira.Data
{
    [DataContract]
    public class EditWorkflowEntity 
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public List<WorkflowItemEntity> WorkflowItems { get; set; }
        /// <summary>
        /// Starts with an empty list, so callers can add items without a null check.
        /// </summary>
        public EditWorkflowEntity() 
        {
            WorkflowItems = new List<WorkflowItemEntity>();
        }
        /// <summary>
        /// A null WorkFlow leaves Name null and Id 0. A null WorkItemList leaves WorkflowItems
        /// null, unlike the parameterless constructor. The caller's list instance itself is stored.
        /// </summary>
        public EditWorkflowEntity(WorkflowEntity WorkFlow, List<WorkflowItemEntity> WorkItemList)
        {
            if (WorkFlow != null)
            {
                this.Name = WorkFlow.Name;
                this.Id = WorkFlow.Id;
            }
            if (WorkItemList != null)
            {
                WorkflowItems = WorkItemList;
            }
        }
    }
}
