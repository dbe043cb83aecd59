namespace Evsano.API.SAT
{
    /// <summary>
    /// Describes an manager for IDisplayNode
    /// </summary>
    public interface IDisplayNodeManager
    {
        /// <summary>
        /// Defines the default node network state
        /// </summary>
        NodeState DefaultNodeState
        {
            // State used for nodes that have not been given one through ChangeState.
            get;
            set;
        }

        /// <summary>
        /// Adds a new node to the manager
        /// </summary>
        /// <param name="_node"></param>
        void AddNode(IDisplayNode _node);
    }
}
