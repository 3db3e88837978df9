// Stand-in for the FlatRedBall engine (not the engine's code): a network of linked nodes and the
// shortest path over its links.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FlatRedBall.AI.Pathfinding
{
    public class PositionedNode : PositionedObject
    {
        internal readonly List<PositionedNode> Links = new List<PositionedNode>();
    }

    public class NodeNetwork
    {
        public NodeNetwork()
        {
            Nodes = new List<PositionedNode>();
        }

        public List<PositionedNode> Nodes { get; private set; }

        /// <summary>
        /// The shortest way over the links, by distance, from the node nearest start to the node
        /// nearest end, both included; just the first when the last cannot be reached.
        /// </summary>
        public List<PositionedNode> GetPath(ref Vector3 start, ref Vector3 end)
        {
            PositionedNode first = Nearest(start);
            PositionedNode last = Nearest(end);
            Dictionary<PositionedNode, float> distance = new Dictionary<PositionedNode, float>();
            Dictionary<PositionedNode, PositionedNode> cameFrom = new Dictionary<PositionedNode, PositionedNode>();
            List<PositionedNode> open = new List<PositionedNode>() { first };
            distance[first] = 0;
            while (open.Count > 0)
            {
                PositionedNode node = open[0];
                foreach (PositionedNode candidate in open)
                {
                    if (distance[candidate] < distance[node])
                    {
                        node = candidate;
                    }
                }
                open.Remove(node);
                if (node == last)
                {
                    break;
                }
                foreach (PositionedNode link in node.Links)
                {
                    // Each step costs the straight distance between the two nodes here;
                    // FlatRedBall's links carry their own cost, set when the link is made.
                    float through = distance[node] + (link.Position - node.Position).Length();
                    float known;
                    if (!distance.TryGetValue(link, out known) || through < known)
                    {
                        distance[link] = through;
                        cameFrom[link] = node;
                        open.Add(link);
                    }
                }
            }

            List<PositionedNode> path = new List<PositionedNode>() { first };
            for (PositionedNode node = last; cameFrom.ContainsKey(node); node = cameFrom[node])
            {
                path.Insert(1, node);
            }
            return path;
        }

        private PositionedNode Nearest(Vector3 position)
        {
            PositionedNode nearest = Nodes[0];
            foreach (PositionedNode node in Nodes)
            {
                if ((node.Position - position).LengthSquared() < (nearest.Position - position).LengthSquared())
                {
                    nearest = node;
                }
            }
            return nearest;
        }
    }
}
