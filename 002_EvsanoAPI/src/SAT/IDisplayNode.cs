namespace Evsano.API.SAT
{
    using System.Collections.Generic;

    /// <summary>
    /// IDisplayNode is an interface for any entity that can be dropped in a dynamic positionning grid.
    /// </summary>
    public interface IDisplayNode
    {
        /// <summary>
        /// Gets the node ID
        /// </summary>
        string NodeID
        {
            // Server-side identity of the node; NodeClientID is the one the client uses.
            get;
        }

        /// <summary>
        /// Gets the client node ID that the node should use to identify itself on the client-side
        /// </summary>
        string NodeClientID
        {
            // Can differ from NodeID, so client-side lookups must use this value.
            get;
        }

        /// <summary>
        /// Gets the zone ID the dynamic element is currently located in
        /// </summary>
        string ZoneID
        {
            // ZoneID is settable so the node can be moved; it is expected to be one of Zones.
            get;
            set;
        }

        /// <summary>
        /// Gets the list of zone in which this node can be located
        /// </summary>
        List<string> Zones
        {
            // The zones allowed for this node; get-only, so the list is fixed by the node.
            get;
        }

        /// <summary>
        /// Changes the state of the node
        /// </summary>
        /// <param name="nodeState">The new state of the node</param>
        void ChangeState(NodeState nodeState);
    }
}
